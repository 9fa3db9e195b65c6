/*
 * Security action linked to a functionality by code; Permitido is nullable, so it can be unset
 * besides true or false.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Seguranca
{
    public class AcaoContract : ContractBase
    {
        public int Codigo { get; set; }

        public int CodigoFuncionalidade { get; set; }

        public string Descricao { get; set; }

        public string Sigla { get; set; }

        public bool Selecionado { get; set; }

        public bool? Permitido { get; set; }
    }
}
