/*
 * Applies quote changes (an item's transfer branch, a load's freight value and ticket, and the
 * referrer settings) through a GalraRo.Integracao.Fenix.InvokeContext opened on the quote. Each
 * method selects a sub-object of the context (an item from oItens, oFrete or oIndicador) and sends
 * it calls. The branch and freight methods then recompute the quote totals, and the referrer
 * method reloads the quote's referrer from the repository.
 */
namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
    {
        public void DefinirFilialTransferenciaItemOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento
                                                          , GalraRo.Entidades.Venda.Orcamento.ItemOrcamento itemOrcamento
                                                          , string codigoFilialTransferencia)
        {
            using (var context = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                var filial = new object();

                // Fetches the item object at the item's Index from oItens, so the next call can be
                // aimed at that single item.
                filial = context.Read
                (
                    i => i.Obter(itemOrcamento.Index)
                  , i => i.oItens
                );

                // The second lambda returns the item read above, so DefinirFilialTransferencia
                // runs on that item rather than on a member of the context.
                context.CallWithouException
                (
                    i => i.DefinirFilialTransferencia(codigoFilialTransferencia)
                  , i => filial
                );

                // Totals are recomputed only after the branch has been set, so they reflect the
                // change.
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirFreteCarga(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento
                                    , FreteContract frete)
        {
            using (var context = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                context.Call
                (
                    i => i.DefinirValorCarga(frete.Carga, frete.Valor)
                  , i => i.oFrete
                  , true
                );

                context.Call
                (
                    i => i.DefinirTicketCarga(frete.Carga, frete.Ticket)
                  , i => i.oFrete
                  , true
                );

                // Reads value and ticket back into the caller's FreteContract, so it holds what
                // the context reports after both setters, not just what was passed in.
                frete.Valor  = context.Read(i => i.ObterValorCarga(frete.Carga), i => i.oFrete);
                frete.Ticket = context.Read(i => i.ObterTicketCarga(frete.Carga), i => i.oFrete);

                // Totals are recomputed after the freight is set and read back.
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirIndicador(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento
                                   , IndicadorOrcamentoContract indicador)
        {
            #region Definição do oIndicador

            using (var context = new GalraRo.Integracao.Fenix.InvokeContext(orcamento))
            {
                context.Call
                (
                    i => i.DefinirValor(((IndicadorContract)indicador).Codigo)
                  , i => i.oIndicador
                  , true
                );

                context.Call
                (
                    i => i.DefinirPagarComissaoNoCaixa(indicador.LiberarPagamentoComissaoCaixa)
                  , i => i.oIndicador
                  , true
                );

                // Maps the flag to "1" when billing goes to the referrer's address, "2" otherwise.
                context.Call
                (
                    i => i.DefinirTipoEnderecoFaturamento(indicador.EnderecoFaturamentoIndicador ? "1" : "2")
                  , i => i.oIndicador
                  , true
                );

                // Reloads the referrer through the repository while the context is still open,
                // after all three settings have been sent.
                orcamento.Indicador = GalraRo.Spring.Data.DomainBase<GalraRo.Entidades.Venda.Orcamento.Orcamento
                                                                        , GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository
                                                                        , GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterIndicador(orcamento);
            }

            #endregion
        }
    }
}
