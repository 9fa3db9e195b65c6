/*
 * Reads an orçamento's addresses, payment forms, history pages and inconsistencies through
 * InvokeContext, which wraps either the orçamento or a session-bound query class. Each method
 * opens its context in a using block, so the context is disposed as soon as the result is
 * returned. List calls map query results onto entity types, and Execute calls return typed lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region IOrcamentoRepository Members

        public IList<EnderecoOrcamento> ListarEnderecosOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext voInvoke = new InvokeContext(orcamento))
            {
                // When the client OID read from the orçamento is below 8, the method returns null
                // rather than an empty list, so callers must check for null.
                if ((int)voInvoke.Read(i => i.ObterOID(), i => i.oCliente) < 8)
                    return null;

                var lista = voInvoke.List<EnderecoOrcamento>(
                    (i, c) => i.ObterListaEndereco(),
                    i => i.oEndereco, false);

                // The null-conditional chain yields null if either the listing or its entities are
                // missing.
                return lista?.Entities?.ToList();
            }
        }

        public IList<FormaPagamento> ListarFormasPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext voInvoke = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, string> consulta = (o, c) => o.oParcelamento.oFormaDePagamento.BuscarLista();
                // The orçamento's dynamic instance is the object the lambda navigates, through
                // parcelamento to forma de pagamento.
                return voInvoke.Execute<List<FormaPagamento>>(consulta, orcamento.DynamicInstance);
            }
        }

        public PageMessage<HistoricoOrcamento> ListarHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa)
        {
            using (InvokeContext voInvoke = new InvokeContext(FenixSession.GetCurrent(true), ConsultarHistoricoOrcamentoClasse, false))
            {
                // The page size and page number come from the search contract, and the result
                // stays paged.
                var entidades = voInvoke.List<HistoricoOrcamento>(
                    (o, c) =>
                    {
                        // The filters are assigned inside the lambda so they are set on the query
                        // object before Consultar runs.
                        o.cFiltroFilialPedido = pesquisa.CodigoFilial;
                        o.cSenhaVendedor = pesquisa.SenhaVendedor;
                        o.nNumeroPedido = pesquisa.NumeroPedido;
                        return o.Consultar();
                    },
                    pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);

                return entidades;
            }
        }

        public IList<Inconsistencia> ListarInconsistencias(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext voInvoke = new InvokeContext(orcamento, true))
            {
                return voInvoke.Execute<List<Inconsistencia>>((o, c) => o.ConsultarInconsistencias(), false, false);
            }
        }

        #endregion //IOrcamentoRepository
    }
}
