/*
 * Looks up one customer by code through the current Fenix session. A context is opened on the
 * customer class, the code is set on it, and the context's dynamic instance is loaded into a
 * customer entity.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Repositorios;
using Spring.Caching;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class ClienteRepository : RepositoryBase, IClienteRepository
    {
        private const string ConsultarClientesClasse = "ctrClassPesquisarClientes";
        private const string ConsultarDocumentosClasse = "ctrClassConsultarContaAReceber";
        private const string ConsultarFichaCreditoClasse = "ctrClassConsultarFichaCredito";
        private const string ConsultarCreditosClasse = "ctrClassConsultarCreditosCliente";
        private const string ConsultarAcompanhamentoClasse = "ctrClassConsultarAcompanhamento";
        private const string ConsultarFichaFinanceiraClasse = "ctrClassConsultarFichaFinanceira";
        private const string OrcamentoAbertoClasse = "ctrClassConsultarOrcamentosEmAberto";
        private const string SegmentoClasse = "Segmento";
        private const string ClienteClasse = "Cliente";

        /// <summary>
        /// The cache key is built from the argument, so code 42 gives "codigoCliente=42" and repeat
        /// lookups of one code share an entry.
        /// </summary>
        [CacheResult("ObterClienteCache", "'codigoCliente=' + #codigoCliente")]
        public Entidades.Clientes.Cliente ObterCliente(int codigoCliente)
        {
            // Zero, the int default, means no customer and returns null before any session is
            // used.
            if (codigoCliente == default(int))
            {
                return null;
            }

            using (var contexto = new InvokeContext(FenixSession.GetCurrent(), ClienteClasse, false))
            {
                contexto.Call(i => i.DefinirValor("cdCliente", codigoCliente), true, false, null);

                // The entity is loaded inside the using block, before the context is disposed.
                return CarregarCliente(contexto.DynamicInstance);
            }
        }
    }
}
