/*
 * Extends the client repository with budget lookups that run through InvokeContext on the current
 * Fenix session. One method pages through open budgets by copying search filters onto a query
 * object; the other fetches a budget's client, keeps its dynamic instance and links each address
 * back to it.
 */
using System;
using GalraRo.Repositorios.Cliente;
using GalraRo.Comum.Contratos;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using System.Linq.Expressions;
using GalraRo.Entidades.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
using GalraRo.Entidades.Venda;
using System.Linq;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class ClienteOrcamentoRepository : Cliente.Repositorios.ClienteRepository, IClienteOrcamentoRepository
    {
        /// <summary>
        /// Class name passed to InvokeContext to create the open-budget query object.
        /// </summary>
        private const String OrcamentoAbertoClasse = "ctrClassConsultarOrcamentosEmAberto";

        public GalraRo.Data.Pagging.PageMessage<OrcamentoAberto> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), OrcamentoAbertoClasse, false))
            {
                // The lambda sets the filters on instance o and runs Consultar, while context.List
                // applies TamanhoPagina and NumeroPagina.
                return context.List<OrcamentoAberto>(
                    (o, c) =>
                    {
                        o.cFiltroFilial = pesquisa.CodigoFilial;
                        o.dFiltroDataInicial = pesquisa.DataInicial;
                        o.dFiltroDataFinal = pesquisa.DataFinal;
                        o.nFIltroIdCliente = pesquisa.Codigo;
                        o.lRevenda = pesquisa.Revenda;
                        return o.Consultar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        public GalraRo.Entidades.Cliente.Cliente Obter(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                GalraRo.Entidades.Cliente.Cliente cliente = context.Execute<GalraRo.Entidades.Cliente.Cliente>((o, c) => o.ObterCliente(), true, true);
                // A budget with no client returns null before any instance or address work.
                if (cliente == null) return null;

				// Keeps the oCliente instance read from the context on the returned client.
				cliente.DynamicInstance = context.Read(i => i.oCliente);

                // Sets each address's back-reference to this client; a null or empty list is
                // skipped.
                if (cliente.Enderecos != null && cliente.Enderecos.Any())
                {
                    foreach (EnderecoCliente endereco in cliente.Enderecos)
                        endereco.Cliente = cliente;
                }

                return cliente;
            }
        }
    }
}
