/*
 * Audit row recording that a franchise user accessed a load; Carga.RegistrarLog creates it through
 * Criar and saves it immediately.
 */
using GalraRo.Repositorios.Empresa.Franquia;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Entidades.Empresa.Franquia
{
    public class LogCarga : DomainBaseRepository<LogCarga, ILogCargaRepository>
    {
        /// <summary>
        /// Initialized from local time when the object is created, so it marks creation rather than
        /// the moment of saving.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.Now;

        protected LogCarga()
        {
        }

        public LogCarga(Carga carga, string cnpjFranquia, int codigoUsuario)
        {
            Carga = carga;
            CnpjFranquia = cnpjFranquia;
            RUsuario = codigoUsuario;
        }

        public virtual int Codigo { get; set; }

        public virtual int RUsuario { get; set; }

        public virtual string CnpjFranquia { get; set; }

        public virtual Carga Carga { get; set; }

        public static LogCarga Criar(Carga carga, string cnpjFranquia, int codigoUsuario)
        {
            return new LogCarga(carga, cnpjFranquia, codigoUsuario);
        }
    }
}
