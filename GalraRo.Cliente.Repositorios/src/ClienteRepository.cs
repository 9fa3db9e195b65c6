/*
 * Holds private string constants for the client repository, a partial class that builds on
 * RepositoryBase over the Cliente entity and implements IClienteRepository.
 */
using System.Data.SqlClient;
using FluentNHibernate.MappingModel;
using GalraRo.Repositorios.Cliente;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace GalraRo.Cliente.Repositorios
{
    public partial class ClienteRepository : RepositoryBase<Entidades.Cliente.Cliente>, IClienteRepository
    {
        /// <summary>
        /// As const fields, these values are fixed at compile time and copied into every place that
        /// reads them.
        /// </summary>
        private const string ConsultarClientesClasse = "ctrClassPesquisarClientes";
        private const string ConsultarDocumentosClasse = "ctrClassConsultarContaAReceber";
        private const string ConsultarFichaCreditoClasse = "ctrClassConsultarFichaCredito";
        private const string ConsultarCreditosClasse = "ctrClassConsultarCreditosCliente";
        private const string SegmentoClasse = "Segmento";
        private const string ClienteClasse = "Cliente";
    }
}
