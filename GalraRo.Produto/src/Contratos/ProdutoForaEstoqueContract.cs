/*
 * Line for a product outside stock, returned by IEstoqueService.ListarProdutosForaEstoque, with
 * unit price, quantity, unit and a lowercase selecionado flag.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class ProdutoForaEstoqueContract : ContractBase
  {
    public string Codigo { get; set;}

    public string Descricao { get; set;}

    public double PrecoUnitario { get; set;}

    public double Quantidade { get; set;}

    public bool selecionado { get; set;}

    public string Unidade { get; set;}

  }
}
