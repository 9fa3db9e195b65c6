/*
 * Lot-controlled budget item, holding product and branch codes, the item's index and object code,
 * and its ordered and reserved quantities.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos.Lote
{
  public class ProdutoControleLoteContract : ContractBase
  {
    /// <summary>
    /// These codes are ints, while most other contracts here carry branch and product codes as
    /// strings.
    /// </summary>
    public int CodigoFilial { get; set; }

    public int CodigoObjetoItemOrcamento { get; set; }

    public int CodigoProduto { get; set; }

    public string DescricaoProduto { get; set; }

    public int IndiceItemOrcamento { get; set; }

    public double QuantidadePedida { get; set; }

    public double QuantidadeReservada { get; set; }
  }
}
