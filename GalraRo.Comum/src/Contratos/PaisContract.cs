/*
 * Country contract with a name, DDI, an abbreviation and an optional integration code that stays
 * null when unset.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class PaisContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string DDI { get; set; }
        public string Sigla { get; set; }
        public int? CodigoIntegracao { get; set; }
    }
}
