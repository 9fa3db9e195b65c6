/*
 * Similar-product entry with supplier and reference. It carries two prices, Preco and PrecoVenda,
 * and two units, Unidade and Unidade1, each stored separately.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class ProdutoSimilarContract : ContractBase
  {
    public string Codigo { get; set; }

    public string Descricao { get; set; }

    public string Fornecedor { get; set; }

    public double Preco { get; set; }

    public double PrecoVenda { get; set; }

    public string Referencia { get; set; }

    public string Unidade { get; set; }

    public string Unidade1 { get; set; }
  }
}
