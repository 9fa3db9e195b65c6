/*
 * Adds one installment to a quote's oParcelamento object through an InvokeContext built from the
 * quote. It clears that object's error log, inserts the installment from the contract's due date,
 * value, document type and type, then copies the remaining contract fields onto the object the
 * insert returns.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Vendedor.Contratos;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AdicionarParcela(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcela)
        {
            // The using block disposes the context when the block ends, so every call below runs
            // within this one context.
            using (var _context = new InvokeContext(orcamento))
            {
                _context.Call((dynamic i) => i.LimparLogErro(), (dynamic i) => i.oParcelamento);

                // The type is passed as the string form of its ToInt32 value.
                var parcelaFenix = _context.Call((dynamic i) => i.InserirParcela(
                    parcela.Vencimento,
                    parcela.Valor,
                    parcela.IdTipoDocumento,
                    parcela.Tipo.ToInt32().ToString()), (dynamic i) => i.oParcelamento);

                // These assignments act on the object InserirParcela returned, so they can only
                // run after the insert.
                _context.Call((dynamic i) => i.cNumeroDocumento = parcela.NumeroDocumento, (dynamic i) => parcelaFenix);
                _context.Call((dynamic i) => i.lEntregarDocPagtoNaEntregaMercadoria = parcela.EntregarDocumentoPagamentoNaEntrega, (dynamic i) => parcelaFenix);
                _context.Call((dynamic i) => i.cCodigoCMC7 = parcela.CodigoCMC7, (dynamic i) => parcelaFenix);
                _context.Call((dynamic i) => i.cNumeroBanco = parcela.NumeroBanco, (dynamic i) => parcelaFenix);
                _context.Call((dynamic i) => i.cNumeroAgencia = parcela.NumeroAgencia, (dynamic i) => parcelaFenix);
                _context.Call((dynamic i) => i.cNumeroConta = parcela.NumeroConta, (dynamic i) => parcelaFenix);
                // A null ContaPortadora is sent as 0.
                _context.Call((dynamic i) => i.nContaPortadora = (parcela.ContaPortadora ?? 0), (dynamic i) => parcelaFenix);

                // A zero or negative card installment count leaves nQtdeParcelasCartao unset.
                if (parcela.QuantidadeParcelasCartao > 0)
                    _context.Call((dynamic i) => i.nQtdeParcelasCartao = parcela.QuantidadeParcelasCartao, (dynamic i) => parcelaFenix);
            }
        }
    }
}
