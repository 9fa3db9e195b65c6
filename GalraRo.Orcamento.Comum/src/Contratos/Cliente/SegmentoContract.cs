/*
 * Holds one customer segment as a code and name.
 */
using GalraRo.Core.Reflection;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class SegmentoContract
   {
      public double Codigo { get; set; }

      public string Nome { get; set; }
   }
}
