/*
 * Reads a budget and data about it through the Fenix integration, with InvokeContext running calls
 * on a dynamic object. Obter fetches the budget in the current session, wraps it in the entity,
 * loads it and registers it in the session by its identifier. The other methods open a
 * using-scoped context over an already obtained budget and read single values or an item's order
 * data.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;

using GalraRo.Venda.Contratos.Orcamento.Produto;

using GalraRo.Entidades.Financeiro.Parcelamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public Entidades.Venda.Orcamento.Orcamento Obter(int numeroOrcamento,
            bool somenteLeitura,
            string senhaVendedor = null)
        {
            var invoker = new InvokeContext(FenixSession.GetCurrent(true), OrcamentoClasse, false);

            // BuscarSomenteLeitura takes no seller password; only Buscar receives senhaVendedor,
            // which defaults to null.
            invoker.Call(i => somenteLeitura ? i.BuscarSomenteLeitura(numeroOrcamento) :i.Buscar(numeroOrcamento, senhaVendedor), true, false, null, true);

            var orcamento = new Entidades.Venda.Orcamento.Orcamento(invoker.DynamicInstance);

            CarregarOrcamento(orcamento);
            invoker.Context.AdicionarInstanciaSessao(orcamento.IdentificadorOrcamento, orcamento);

            // Registration comes before this, so errors from the fetch are raised only after the
            // entity is added to the session.
            invoker.ThrowErrorsIfExists();

            // The caller gets whatever instance the session holds under this identifier.
            return invoker.Context.ObterInstanciaSessao<Entidades.Venda.Orcamento.Orcamento>(orcamento.IdentificadorOrcamento);
        }

        public int ObterAreaVenda(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var invoker = new InvokeContext(orcamento, true))
                return invoker.Read(i => i.ObterAreaDeVenda());
        }

        public DocumentoPlanoPagamento ObterDocumentoPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, true))
                return new DocumentoPlanoPagamento
                {
                    Codigo = context.Read(i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumento.ObterOID()),
                    Nome = context.Read(i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumento.ObterNome())
                };
        }

        public EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                dynamic item = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                System.Func<dynamic, FenixContext, string> obterDadosEncomenda = (o, c) => o.ObterDadosParaEncomenda();

                List<EncomendaItemOrcamentoContract> lista = context.Execute<List<EncomendaItemOrcamentoContract>>(
                    obterDadosEncomenda,
                    item,
                    false, false);

                // A null or empty list means no order data, so null is returned.
                if (lista == null || !lista.Any())
                    return null;

                var encomendaItemOrcamento = lista.First();
                // Code 123 and description Mesa give "123 - Mesa"; the lista.First() returned
                // below is this same edited element.
                encomendaItemOrcamento.Produto = string.Format("{0} - {1}",itemOrcamento.Produto.CodigoProduto, itemOrcamento.Produto.Descricao);
                encomendaItemOrcamento.TipoVendaSobEncomenda = itemOrcamento.TipoVendaSobEncomenda;

                return lista.First();
            }
        }
    }
}
