using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento.PerdaCotacao
{
    /// <summary>
    /// The quote items whose sale was lost, with the reason and the competitor's offer.
    /// </summary>
    public class SalvarRegistroPerdaCotacaoContract : ContractBase
    {
        public IList<int> ItenSelecionados { get; set; }
        public string CodigoMotivo { get; set; }
        public int CodigoConcorrente { get; set; }
        public double PrecoConcorrente { get; set; }
        public bool ManterItem { get; set; }
        public double Quantidade { get; set; }
        public string Observacao { get; set; }
    }
}
