/*
 * Contract holding two string codes, one for a message and one for an NCM.
 */
using GalraRo.Core;

namespace GalraRo.Empresa.Franquia.Contratos
{
    public class RelacionamentoFranquiaContract : ContractBase
    {
        public string CodigoMensagem { get; set; }

        public string CodigoNCM { get; set; }
    }
}
