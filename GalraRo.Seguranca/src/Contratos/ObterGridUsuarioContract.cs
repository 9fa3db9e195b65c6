/*
 * Bundles the arguments of ObterGridUsuario: user code, module and grid name.
 */
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class ObterGridUsuarioContract : Core.ContractBase
    {
        #region [ Properties ]

        public Int32 CodigoUsuario { get; set; }

        public String Modulo { get; set; }

        public String NomeGrid { get; set; }

        #endregion
    }
}
