/*
 * Exposes removal, lot reservation, question answering and exit operations on an orcamento. Each
 * method opens an InvokeContext over the given orcamento and, inside it, calls an action either on
 * the orcamento itself or on a member picked by a second lambda. The methods that take lists
 * return early on null or empty input, so no context is opened for them.
 */
#pragma warning disable 1591

namespace GalraRo.Venda.Regras.Orcamento
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;

    using GalraRo.Comum;
    using GalraRo.Core;
    using GalraRo.Entidades.Venda.Orcamento;
    using GalraRo.Integracao.Fenix;
    using GalraRo.Regras.Venda.Orcamento;
    using GalraRo.Venda.Contratos.Orcamento;
    using GalraRo.Venda.Contratos.Orcamento.Produto;
    using GalraRo.Vendedor.Contratos;

    #endregion Using

    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void RemoverPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Only the payment plan control under oParcelamento is cleared; the orcamento is
                // passed to InvokeContext without a null check.
                context.Call(i => i.Limpar(), i => i.oParcelamento.oControlePlanodePagamento);
            }
        }

        public void RemoverProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais)
        {
            // A null or empty list returns before any context is created, so nothing is invoked.
            if (profissionais == null || !profissionais.Any()) return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (var profissional in profissionais)
                {
                    // One Call is made per professional, by Codigo, in list order.
                    context.Call(i => i.Remover(profissional.Codigo), i => i.oProfissionalLista);
                }
            }
        }

        public void RemoverVendedores(Entidades.Venda.Orcamento.Orcamento orcamento, IList<VendedorContract> vendedores, string senhaVendedor)
        {
            if (vendedores == null || !vendedores.Any()) return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (var vendedor in vendedores)
                {
                    // The same senhaVendedor is sent with every vendedor removed.
                    context.Call(i => i.Remover(vendedor.Codigo, senhaVendedor), i => i.oOutroVendedorLista);
                }
            }
        }

        public Entidades.Produto.Lote.LoteProduto ReservarLote(Entidades.Venda.Orcamento.Orcamento orcamento, LoteProdutoContract lote)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Unlike the other methods here, this call goes through CallWithouException. The
                // reserved lot is then read back by item code and lot code and returned.
                context.CallWithouException(i => i.ReservarLote(lote.CodigoObjetoItemOrcamento, lote.Codigo, lote.QuantidadeReservar), i => i.oControleLote);

                // Passa o ObterLoteProduto para fora do context pois precisa usar o RepositoryContext
                return LoteProdutoOrcamento.Repository.ObterLoteProduto(orcamento, lote.CodigoObjetoItemOrcamento, lote.Codigo);
            }
        }

        public void ResponderPerguntas(Entidades.Venda.Orcamento.Orcamento orcamento, IList<TipoInconsistenciaContract> inconsistencias)
        {
            // Only the first group whose Tipo equals the string of
            // TipoInconsistenciaOrcamento.Pergunta is used, and any later Pergunta groups are
            // ignored.
            var perguntas = inconsistencias == null || !inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()) 
                                ? null
                                : inconsistencias.First(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()).Inconsistencias;

            if (perguntas == null || !perguntas.Any()) return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (var pergunta in perguntas)
                {
                    // Each answer is applied on the orcamento itself, with no member selector.
                    context.Call(i => i.ResponderPerguntaValidacacao(pergunta.Codigo, pergunta.Resposta));
                }
            }
        }

        public void Sair(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The session instance keyed by IdentificadorOrcamento is removed before the
                // properties are cleared.
                FenixSession.GetCurrent(true).RemoverInstanciaSessao(orcamento.IdentificadorOrcamento);
                context.Call(i => i.LimparPropriedades());
            }
        }
    }
}
