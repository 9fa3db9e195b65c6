/*
 * Reserved-lot listing result: one page of LoteReservadoProdutoConsultaContract with per-page
 * figures and overall Totais.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;

namespace GalraRo.Produto.Contratos.Lote
{
  public class ListarLotesReservadosProdutoContract : ContractBase
  {
    public PageMessage<LoteReservadoProdutoConsultaContract> Lotes { get; set; }

    /// <summary>
    /// These are plain stored values that parallel the Caixas and CaixasReservado of each lot; this
    /// class does not compute them.
    /// </summary>
    public double QuantidadeCaixasReservaLotePagina { get; set; }

    public double QuantidadeCaixasSaidaLotePagina { get; set; }

    public double QuantidadeLotesPagina { get; set; }

    public double QuantidadeReservaLotePagina { get; set; }

    public double QuantidadeSaidaLotePagina { get; set; }

    public TotaisLotesReservadosProdutoConsultaContract Totais { get; set; }
  }
}
