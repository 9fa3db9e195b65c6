using GalraRo.Core;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// An instalment kind (TipoParcela): its numeric value and its description.
    /// </summary>
    public class TipoParcelaContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
