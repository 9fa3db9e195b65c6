/*
 * Identifies one user's grid by user code, module and grid name, with no column data.
 */
using GalraRo.Core;

namespace GalraRo.Seguranca.Comum.Contratos
{
    public class ObterGridUsuarioContract : ContractBase
    {
        public int CodigoUsuario { get; set; }
        public string Modulo { get; set; }
        public string NomeGrid { get; set; }
    }
}
