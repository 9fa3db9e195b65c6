/*
 * One lot row in ListarLotesProdutoContract, with four quantity columns and a situation string.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Produto.Contratos.Lote
{
  public class LoteProdutoConsultaContract : ContractBase
  {
    /// <summary>
    /// Map tags carry source paths: CodigoFilial is tagged Filial.Codigo and Lote is tagged Nome.
    /// </summary>
    [Map("Filial.Codigo")]
    public string CodigoFilial { get; set; }

    [Map("Nome")]
    public string Lote { get; set; }

    public double QuantidadeBloqueadoVenda { get; set; }

    public double QuantidadeDisponivelVenda { get; set; }

    public double QuantidadeReservaLote { get; set; }

    public double QuantidadeSaidaLote { get; set; }

    public string Situacao { get; set; }
  }
}
