/*
 * Customer order row for a product. Dates are carried as strings, so they arrive already formatted
 * and cannot be compared as dates without parsing. QuantidadeNaoEntregue is an int, unlike the
 * double quantities elsewhere.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class PedidoClienteContract : ContractBase
  {
    public int CodigoCliente { get; set; }

    public string DataPedido { get; set; }

    public string DataPrevisaoEntrega { get; set; }

    public string Filial { get; set; }

    public string FilialRetirada { get; set; }

    public string Nome { get; set; }

    public int NumeroPedido { get; set; }

    public int QuantidadeNaoEntregue { get; set; }

    public string RazaoSocialCliente { get; set; }

    public string Situacao { get; set; }

    public string Vendedor { get; set; }
  }
}
