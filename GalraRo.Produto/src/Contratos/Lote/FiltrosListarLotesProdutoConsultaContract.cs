/*
 * Search filter for a product's lots, narrowed by product code and branch.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Produto.Contratos.Lote
{
  public class FiltrosListarLotesProdutoConsultaContract : PesquisaPadraoContract
  {
    public string CodigoProduto { get; set; }

    public string Filial { get; set; }
  }
}
