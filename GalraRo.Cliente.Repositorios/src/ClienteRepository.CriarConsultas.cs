/*
 * Builds delegates that query a dynamically typed object: each factory captures the search
 * contract and returns a function that copies the needed contract values onto the object and
 * returns the string its query method yields.
 */
using System;
using System.Dynamic;
using GalraRo.Cliente.Contratos;
using GalraRo.Dominio;
using GalraRo.Dominio.Entidades;
using GalraRo.Entidades.Cliente;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Cliente;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Utils;

namespace GalraRo.Cliente.Repositorios
{
    /// <summary>
    /// This class is the implementation for the IClienteRepository interface
    /// </summary>
    public partial class ClienteRepository : RepositoryBase<GalraRo.Entidades.Cliente.Cliente>, IClienteRepository
    {
        public ClienteRepository() : base()
        {
        }

        /// <summary>
        /// The lambda captures the contract itself, so the client code is read when the delegate
        /// runs, not when it is created.
        /// </summary>
        private Func<dynamic, FenixContext, string> CriarConsultaFichaResumida(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return (objFenix, contexto) =>
            {
                // Through dynamic, the member lookups are resolved only at run time, when the
                // delegate is invoked.
                objFenix.nIDCliente = pesquisa.CodigoCliente;
                return objFenix.ConsultarFichaResumida();
            };
        }

        private Func<dynamic, FenixContext, string> CriarConsultaLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return (objFenix, contexto) =>
            {
                objFenix.nIDCliente = pesquisa.CodigoCliente;
                objFenix.dDataReferencia = pesquisa.DataReferencia;
                return objFenix.ObterLimiteCredito();
            };
        }

        /// <summary>
        /// Static because it captures nothing and sets no fields before calling BuscarLista.
        /// </summary>
        private static Func<dynamic, FenixContext, string> CriarBuscaLista()
        {
            return (retorno, contexto) => retorno.BuscarLista();
        }
    }
}
