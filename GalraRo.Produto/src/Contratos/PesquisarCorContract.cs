/*
 * Serves as both a color search filter and its result: the criteria sit beside CoresProduto, which
 * holds a page of CorProdutoContract entries.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;

namespace GalraRo.Produto.Contratos
{
  public class PesquisarCorContract : PesquisaPadraoContract
  {
    public string CodigoCorFabricante { get; set; }

    public string CodigoProduto { get; set; }

    public PageMessage<CorProdutoContract> CoresProduto { get; set; }

    public string DescricaoCor { get; set; }

    public string Legenda { get; set; }
  }
}
