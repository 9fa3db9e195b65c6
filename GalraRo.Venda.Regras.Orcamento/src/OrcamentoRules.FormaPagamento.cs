/*
 * Updates an orcamento's sale purpose and payment settings through an InvokeContext built around
 * the orcamento, reading values back or recalculating totals afterwards. Each method opens its own
 * context in a using block, so every call happens within that context's lifetime.
 */
#region Dependencias.

using GalraRo.Core;
using GalraRo.Entidades.Produto;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Produto;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
#endregion

namespace GalraRo.Venda.Regras.Orcamento
{
    /// <summary>
    /// Realiza a implementação dos métodos relativos ao orçamento
    /// </summary>
    public partial class OrcamentoRules : IOrcamentoRules
    {
        #region Interface - IOrcamentoRules
        public void AtualizarFinalidade(Entidades.Venda.Orcamento.Orcamento orcamento, string finalidadeVenda)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.DefinirFinalidade(finalidadeVenda));
                // Reads the purpose back after setting it, so the orcamento holds the value the
                // context target reports rather than the raw argument.
                orcamento.FinalidadeVenda = context.Read(i => i.ObterFinalidade());
            }
        }

        public void AtualizarFormaPagamentoOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoFormaPagamento, int? codigoTipoDocumento, bool validar = false)
        {
            using (var context = new InvokeContext(orcamento))
            {
                //Atualizando os valores do orcamento de acordo com o parcelamento
                if (codigoFormaPagamento > 7)
                {
                    // For a payment code above 7, e.g. 8, plan usage is turned off before the form
                    // is set, and the orcamento's flag matches.
                    context.Call(i => i.lUsarPlanoDePagamento = false, i => i.oParcelamento);

                    context.Call(i => i.DefinirValor(codigoFormaPagamento), i => i.oParcelamento.oFormaDePagamento);

                    orcamento.UtilizaPlanoPagamento = false;
                }
                else
                {
                    // Codes of 7 or below, e.g. 3, clear the payment form instead.
                    context.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oFormaDePagamento);
                }

                // A null or low document code clears the document type.
                if (codigoTipoDocumento != null && codigoTipoDocumento > 7)
                    context.Call(i => i.DefinirValor((int)codigoTipoDocumento), i => i.oParcelamento.oTipoDeDocumento);
                else
                    context.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oTipoDeDocumento);

                // Validation runs only when requested and both codes exceed 7, e.g. form 8 with a
                // null document skips it.
                if (validar && codigoFormaPagamento > 7 && codigoTipoDocumento != null && codigoTipoDocumento > 7)
                    context.Call(i => i.Validar(), i => i.oParcelamento);

                //Atualiza os totais do pedido
                AtualizarTotaisOrcamento(orcamento);
            }
        }
        #endregion
    }
}
