/*
 * Filter passed to IEstoqueService.Consultar; it adds product and branch codes and three switches
 * to the PesquisaPadraoContract search fields.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Produto.Contratos.Estoque
{
  public class FiltrosConsultarEstoqueContract : PesquisaPadraoContract
  {
    public string Codigo { get; set; }

    public string CodigoFilial { get; set; }

    public string CodigoInterno { get; set; }

    /// <summary>
    /// An int, unlike the two bool switches that follow.
    /// </summary>
    public int FilialValidaRetiradaTransferencia { get; set; }

    public bool IgnorarRestApiFilial { get; set; }

    public bool RetornaTodasAsFiliais { get; set; }
  }
}
