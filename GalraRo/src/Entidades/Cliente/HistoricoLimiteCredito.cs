/*
 * HistoricoLimiteCredito holds one credit-limit entry for a Cliente: its date, limit and monthly
 * limit, credit type, note, a SenhaLiberacao and the Usuario item, paired with
 * IHistoricoLimiteCreditoRepository through DomainBaseRepository.
 */
using GalraRo.Core.Enums;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Cliente;
using System;
using GalraRo.Spring.Data;
using GalraRo.Comum;

namespace GalraRo.Entidades.Cliente
{
    public class HistoricoLimiteCredito : DomainBaseRepository<HistoricoLimiteCredito, IHistoricoLimiteCreditoRepository>
    {
        public virtual Cliente Cliente { get; set; }

        public virtual DateTime Data { get; set; }

        /// <summary>
        /// Computed on each read and never stored: the text of Tipo.ToString() is passed together
        /// with typeof(TipoCredito) to EnumHelper.GetItemDescription.
        /// </summary>
        public virtual string DescricaoTipo
        {
            get
            {
                return EnumHelper.GetItemDescription(typeof(TipoCredito), Tipo.ToString());
            }
        }

        public virtual int Codigo { get; set; }

        public virtual double Limite { get; set; }

        public virtual double LimiteMensal { get; set; }

        public virtual string Observacao { get; set; }

        public virtual SenhaLiberacao SenhaLiberacao { get; set; }

        public virtual TipoCredito Tipo { get; set; }

        public virtual Item Usuario { get; set; }
    }
}
