/*
 * Branch price for an offer, listed in OfertaProdutoContract.Filiais; only Nome carries a Map tag,
 * Filial.Nome.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Produto.Contratos.Preco
{
  public class OfertaFilialContract : ContractBase
  {
    public string Codigo { get; set; }

    public string Identificador { get; set; }

    [Map("Filial.Nome")]
    public string Nome { get; set; }

    public int Oid { get; set; }

    public double Preco { get; set; }
  }
}
