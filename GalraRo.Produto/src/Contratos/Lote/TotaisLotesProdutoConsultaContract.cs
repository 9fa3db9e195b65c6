/*
 * Overall sums for a lot listing; the four fields mirror the quantity columns of
 * LoteProdutoConsultaContract.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos.Lote
{
  public class TotaisLotesProdutoConsultaContract : ContractBase
  {
    public double QuantidadeBloqueadoVenda { get; set; }

    public double QuantidadeDisponivelVenda { get; set; }

    public double QuantidadeReservaLote { get; set; }

    public double QuantidadeSaidaLote { get; set; }
  }
}
