/*
 * Code-and-name option whose Selecionado is an int, not a bool.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class DisponibilidadeContract : ContractBase
  {
    public  string Codigo { get; set; }

    public  string Nome { get; set; }

    public  int Selecionado { get; set; }
  }
}
