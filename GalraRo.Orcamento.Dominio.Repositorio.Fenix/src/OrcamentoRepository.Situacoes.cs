/*
 * Reads budget data from the Fenix system through InvokeContext. Most methods open a context bound
 * to the given budget; the sale-situation list uses the current Fenix session instead. Each method
 * hands the context a lambda that calls a method on the dynamic object it receives, and gets the
 * reply mapped into domain types or contracts. Every context is disposed by its using block once
 * the call returns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Core.Exceptions;
using GalraRo.Spring;
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    /// <summary>
    /// Repositorio implementado com base no sistema Fenix
    /// </summary>
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Obtem a encomenda do orçamento.
        /// </summary>
        /// <param name="orcamento">Orçamento.</param>
        /// <param name="itemOrcamento">Item do orçamento.</param>
        /// <returns>Encomenda do orçamento.</returns>
        public EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                dynamic param = new object();
                // Reads through oItens and Obter with the item's Index. The value read becomes the
                // parameter of the Execute call below, so ObterDadosParaEncomenda is invoked with
                // it.
                param = context.Read((p) => p.Obter(itemOrcamento.Index), (p) => p.oItens);

                Func<dynamic, FenixContext, String> func = (s, c) => s.ObterDadosParaEncomenda();
                List<EncomendaItemOrcamentoContract> result = context.Execute<List<EncomendaItemOrcamentoContract>>(func, param, false, false);

                // A null or empty reply gives null, so callers must handle a missing order.
                if (result == null || !result.Any())
                    return null;

                var oResult = result.First();

                // Formats the product as "code - description"; for example, code 123 and
                // description "Mesa" give "123 - Mesa".
                oResult.Produto = String.Format("{0} - {1}", itemOrcamento.Produto.CodigoProduto, itemOrcamento.Produto.Descricao);
                oResult.TipoVendaSobEncomenda = itemOrcamento.TipoVendaSobEncomenda;

                // On a List, First() returns the same element as oResult, so the fields set above
                // are on the returned object.
                return result.First();
            }
        }

        /// <summary>
        /// Obter o objeto de situaçao do orçamento.
        /// </summary>
        public SituacaoOrcamento ObterSituacaoOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, string situacao)
        {
            // A null or empty situation returns null without calling Fenix.
            if (String.IsNullOrEmpty(situacao))
                return null;

            // Resolves the repository through ObjectFactory rather than calling this instance's
            // method, so whatever implementation is registered handles the listing.
            var listaSituacoes = ObjectFactory.GetObject<IOrcamentoRepository>().ListarSituacoesOrcamento(orcamento);

            if (listaSituacoes == null || !listaSituacoes.Any())
                return null;

            // Matching uses case-sensitive string equality. If no entry matches, the result is
            // null; if several match, the first is returned.
            return listaSituacoes.FirstOrDefault(s => s.Situacao == situacao);
        }

        /// <summary>
        /// Retorna a lista de situações de orçamento.
        /// </summary>
        /// <returns>Lista de situações de orçamento.</returns>
        public IList<SituacaoOrcamento> ListarSituacoesOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The null-conditional chain yields null when either the listing or its Entities
                // is null; otherwise the entities are copied into a new list.
                return context.List<SituacaoOrcamento>(
                    (s, c) => s.BuscarListaSituacaoOrcamento(new { }),
                    0,
                    0,
                    true)?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Retorna a lista de situações de venda.
        /// </summary>
        /// <returns>Lista de situações de venda.</returns>
        public IList<SituacaoVenda> ListarSituacoesVenda()
        {
            // Built from the current Fenix session and ConsultarOrcamentoListaClasse, so no budget
            // is needed for this listing.
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarOrcamentoListaClasse, false))
            {
                return context.List<SituacaoVenda>(
                    (s, c) => s.ObterListaSituacaoVenda(new { }),
                    0,
                    0,
                    true)?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Retorna as contas portadoras e formas de pagamento associadas.
        /// </summary>
        public IList<ContaPortadora> ListarContasPortadoras(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, String> func = (s, c) => s.oParcelamento.ObterListaContasPortadoras();
                return context.Execute<List<ContaPortadora>>(func, false, false);
            }
        }

        /// <summary>
        /// Obtem o Markup.
        /// </summary>
        public Markup ObterMarkup(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, string senha)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, String> func = (s, c) => s.ObterMarkup(senha);
                var mark = context.Execute<Markup>(func, true, true);
                // Errors are checked before user messages. A context error raises a plain
                // Exception, while a user message raises DomainLayerException. The markup is
                // returned only when neither is present.
                if (context.HasErrors)
                    throw new Exception(context.GetErrors());
                if (context.HasUserMessage)
                    throw new DomainLayerException(context.GetUserMessage());
                return mark;
            }
        }
    }
}
