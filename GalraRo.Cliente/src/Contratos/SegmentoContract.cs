/*
 * Segment lookup item returned by ListarSegmentos, with its code held as a double.
 */
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class SegmentoContract : ContractBase
    {
        public double Codigo { get; set; }
        public string Nome { get; set; }
    }
}
