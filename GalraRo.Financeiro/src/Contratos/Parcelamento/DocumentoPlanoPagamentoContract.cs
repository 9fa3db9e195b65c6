/*
 * Data contract pairing a numeric Codigo with a Nome; ParcelamentoContract embeds one as
 * DocumentoPlanoPagamento.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class DocumentoPlanoPagamentoContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
