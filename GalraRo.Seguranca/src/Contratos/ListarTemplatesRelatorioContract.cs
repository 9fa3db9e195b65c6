/*
 * Names a functionality and an action by their siglas, plus a user code, for listing report
 * templates.
 */
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class ListarTemplatesRelatorioContract : Core.ContractBase
    {
        #region [ Properties ]

        public String SiglaFuncionalidade { get; set; }

        public String SiglaAcao { get; set; }

        public Int32 CodigoUsuario { get; set; }

        #endregion
    }
}
