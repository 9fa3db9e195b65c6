/*
 * Decides whether quotes and their items may be cancelled, loads a quote into a contract for the
 * cancellation screen, and performs the cancellation. The read-only transactions only query and
 * validate. CancelarOrcamento is the one writable step. Validation is a chain of checks in which
 * the first failing rule throws its own domain exception, so callers learn the specific reason.
 * Nothing is cancelled until every check in CancelarOrcamento has passed.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Compra;
using GalraRo.Entidades.Contabilidade;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Faturamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Compra;
using GalraRo.Security;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento.Cancelamento;
using GalraRo.Venda.Excecoes.Orcamento;
using Spring.Transaction.Interceptor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Venda.Servicos
{
    public class CancelamentoOrcamentoService : ICancelamentoOrcamentoService
    {
        [Transaction(ReadOnly = true)]
        public bool PermitidoCancelar(int numeroPedido, string codigoVendedor)
        {
            // A number with no order gives false instead of throwing. The rule itself lives in the
            // entity and depends on the vendor code passed in.
            var pedido = Pedido.Repository.Get(numeroPedido);
            return pedido != null && pedido.PermitidoCancelar(codigoVendedor);
        }

        [Transaction(ReadOnly = true)]
        public CancelamentoOrcamentoContract ObterPedido(int numeroPedido)
        {
            // The logged-in user's vendor code must belong to a manager. This is checked before
            // the lookup, so a non-manager gets the exception even for a number that does not
            // exist.
            if (!GalraRo.Entidades.Vendedor.Vendedor.Repository.Gerente(UsuarioLogado.Current.UserCredential.Data.CodigoVendedor))
                throw new VendedorNaoPermitidoCancelarOrcamentoException();

            var pedido = Pedido.Repository.Get(numeroPedido);

            // A missing order yields null, but an order that is already cancelled throws. Callers
            // therefore see these two cases differently.
            if (pedido == null)
                return null;

            if (pedido.Situacao == GalraRo.Comum.SituacaoVenda.Cancelado)
                throw new OrcamentoJaCanceladoException();

            // Items are reordered on the entity before the transform, so the contract's item list
            // follows that order.
            pedido.Itens = pedido.OrdernarItens();

            var result = pedido.Transform<CancelamentoOrcamentoContract>();

            if (pedido.OrcamentoUnificado)
                result.PedidosGeradosOrcamentoUnificado = Pedido.Repository.ListarOrcamentosUnificadosPorNumeroPedido(pedido.Numero);
            // For a unified quote, an automatic-transfer quote, or any status description other
            // than "Faturado", every item is preselected and locked. The whole quote is then
            // cancelled, and only a plain invoiced quote lets the user pick individual items.
            if (result.OrcamentoUnificado || result.OrcamentoTransferenciaAutomatica || result.DescricaoSituacao != "Faturado")
            {
                foreach (var item in result.Itens)
                {
                    item.Selecionado = true;
                    item.BloquearSelecionar = true;
                    if (result.OrcamentoUnificado)
                    {
                        // Each item's note ends with the original quote numbers. For example,
                        // originals 10 and 11 give "...Orçamentos originais: 10- 11- ".
                        item.ObservacaoItem = $"Cancelamento de orçamento unificado. Orçamentos originais: ";

                        IList<int> numerosOrcamentos = Pedido.Repository.ListarOrcamentosUnificadosPorNumeroPedido(pedido.Numero);

                        foreach (var numero in numerosOrcamentos)
                        {
                            item.ObservacaoItem = item.ObservacaoItem + numero + "- ";
                        }
                    }
                }
            }
            return result;
        }

        [Transaction(ReadOnly = true)]
        public bool PermitidoCancelarItemPedido(int codigoItem)
        {
            // Every failed rule throws rather than returning false, so the method only ever
            // returns true.
            var itemPedido = ItemPedido.Repository.Get(codigoItem);
            if (itemPedido == null)
                throw new GalraRo.Core.Exceptions.DomainLayerException("Item não encontrado.");

            if (itemPedido.SituacaoFaturamento == SituacaoDeFaturamento.Cancelado)
                throw new ItemPedidoJaCanceladoException(itemPedido.Codigo.ToString());

            if (itemPedido.SituacaoFaturamento == SituacaoDeFaturamento.Cancelado)
                throw new ItemPedidoJaCanceladoException(itemPedido.Produto.Descricao);

            if (itemPedido.SituacaoFaturamento == SituacaoDeFaturamento.Faturado)
                throw new ItemPedidoJaFaturadoException(itemPedido.Produto.Descricao);

            // A load number above zero means the item is already on an assembled load. Zero or
            // less lets the check pass.
            var numeroCargaMontada = ItemFaturado.Repository.ObterNumeroCargaMontadaProduto(codigoItem);
            if (numeroCargaMontada > 0)
                throw new ItemPedidoComCargaMontadaException(itemPedido.Produto.Descricao, numeroCargaMontada);

            //Bloqueia o cancelamento do item se ele for um corante.
            if (itemPedido.ProdutoTipoCorante == true)
                throw new ProdutoTipoCoranteException();

            //Bloqueia o cancelamento do item se ele estiver em trânsito.
            if (itemPedido.EmTransito() == true)
                throw new ProdutoEmTransitoException(itemPedido.Produto.Descricao);

            //Bloqueia o cancelamento do item se ele estiver com encomenda relacionada.
            var numeroPedidoCompra = PedidoCompra.Repository.ObterNumeroPedidoCompraPorItem(codigoItem);
            // A purchase order number above zero means a purchase order is tied to this item.
            if (numeroPedidoCompra > 0)
                throw new ProdutoComEncomendaRelacionadaException(itemPedido.Produto.Descricao, numeroPedidoCompra);

            return true;
        }

        [Transaction(ReadOnly = true)]
        public void InformarObservacaoItemCancelado(int codigoItem)
        {
            var item = ItemPedido.Repository.Get(codigoItem);
            // An item with a colour code above zero whose product component type is not "B"
            // rejects an observation by throwing. Any other item returns normally.
            if (item.CodigoCor > 0 && item.Produto.TipoComponente != "B")
                throw new ObservacaoInformadaItemTipoCoranteException();
        }

        [Transaction]
        public void CancelarOrcamento(int numeroPedido, CancelarOrcamentoContract itensACancelar)
        {
            var pedido = Pedido.Repository.Get(numeroPedido);

            // Some observation is required. The check fails only when the general observation is
            // empty and at least one item has a null observation.
            if (String.IsNullOrEmpty(itensACancelar.Observacao) && itensACancelar.Itens.Any(i => i.ObservacaoItem == null))
                throw new ObservacaoNaoInformadaException();

            // When this parameter is on, a quote whose situation is "Faturado" also needs the TPO
            // parameter configured.
            var parametroGerarNotaCreditoCancelamentoPedido = Parametro.Igual("GERAR_NOTA_CREDITO_CANCELAMENTO_PEDIDO", "S");
            if (parametroGerarNotaCreditoCancelamentoPedido == true && pedido.Situacao == GalraRo.Comum.SituacaoVenda.Faturado && String.IsNullOrEmpty(Parametro.Obter("TPO_GERACAO_NOTA_CREDITO_CANCELAMENTO_PEDIDO")))
                throw new ParametroTPOParaGeracaoDeNotaDeCreditoException();

            if (!pedido.PossiuCPFCNPJCliente)
                throw new OrcamentoSemClienteCadastradoException();

            if (string.IsNullOrEmpty(itensACancelar.CodigoMotivo))
                throw new MotivoCancelamentoObrigatorioException();

            // The financial checks run only when the sale is dated today, when every item of the
            // order is being cancelled (equal counts), and when credit-note generation is off. The
            // dates are compared as short date strings, so the time of day is ignored.
            if (pedido.Venda != null && pedido.Venda.Data.ToShortDateString() == DateTime.Now.ToShortDateString() && pedido.Itens.Count == itensACancelar.Itens.Count && ! parametroGerarNotaCreditoCancelamentoPedido)
            {
                // Any receivable with one of these situation or due-type codes blocks the
                // cancellation.
                if (pedido.Venda.ContasReceber.Where(i => i.Situacao.Codigo == 2346 || i.TipoVencimento.Codigo == 1159 || i.TipoVencimento.Codigo == 1160).Any())
                    throw new ContasAReceberNaoEmAbertoException();

                // A receivable whose receivables-batch code is above 7 blocks the cancellation.
                if (pedido.Venda.ContasReceber.Where(i => i.BorderoAReceber.Codigo > 7).Any())
                    throw new ContasAReceberBorderoException();

                if (pedido.Venda.ContasReceber.Where(i => i.SituacaoPrevisao == SituacaoPrevisao.Consolidado).Any())
                    throw new ContasAReceberConsolidadaException();

                if (pedido.Venda.ContasReceber.Where(i => i.ValorPago > 0).Any())
                    throw new ExisteContaAReceberPagaParcialmenteException();

                // The accounting and financial checks both use the sale's origin document code.
                if (PlanoContas.Repository.ExistePlanoDeContasForaPeriodoContabil(pedido.Venda.CodigoDocumentoOrigem))
                    throw new ExistePlanoDeContasForaPeriodoContabilException();

                if (FatoFinanceiro.Repository.ExisteLancamentosFinanceirosConsolidados(pedido.Venda.CodigoDocumentoOrigem))
                    throw new ExistemLancamentosFinanceirosConsolidadosException();
            }

            // Items are cancelled first and then the order itself, both inside this single
            // writable transaction.
            pedido.CancelarItens(numeroPedido, itensACancelar);
            pedido.CancelarPedido();
        }
    }
}
