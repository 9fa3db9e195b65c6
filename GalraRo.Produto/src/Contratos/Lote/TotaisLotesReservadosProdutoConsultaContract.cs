/*
 * Overall figures for a reserved-lot listing: lot count, reserve and outgoing quantities, and
 * their box equivalents, all as doubles.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos.Lote
{
  public class TotaisLotesReservadosProdutoConsultaContract : ContractBase
  {
    public double QuantidadeCaixasReservaLote { get; set; }

    public double QuantidadeCaixasSaidaLote { get; set; }

    public double QuantidadeLotes { get; set; }

    public double QuantidadeReservaLote { get; set; }

    public double QuantidadeSaidaLote { get; set; }
  }
}
