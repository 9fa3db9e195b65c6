/*
 * Describes one grid column by its numeric code, its name and a boolean selection flag.
 */
using GalraRo.Core;

namespace GalraRo.Seguranca.Comum.Contratos
{
    public class ColunaGridContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public bool Selecionada { get; set; }
    }
}
