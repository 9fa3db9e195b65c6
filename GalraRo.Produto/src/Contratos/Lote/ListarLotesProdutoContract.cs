/*
 * Lot listing result: one page of LoteProdutoConsultaContract plus per-page and overall quantity
 * figures.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;

namespace GalraRo.Produto.Contratos.Lote
{
  public class ListarLotesProdutoContract : ContractBase
  {
    public PageMessage<LoteProdutoConsultaContract> Lotes { get; set; }

    /// <summary>
    /// Nothing in this class derives the Pagina values from Lotes, so whoever fills the object must
    /// set them.
    /// </summary>
    public double QuantidadeBloqueadoVendaPagina { get; set; }

    public double QuantidadeDisponivelVendaPagina { get; set; }

    public double QuantidadeReservaLotePagina { get; set; }

    public double QuantidadeSaidaLotePagina { get; set; }

    public TotaisLotesProdutoConsultaContract Totais { get; set; }
  }
}
