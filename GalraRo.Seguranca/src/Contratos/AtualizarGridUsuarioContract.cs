/*
 * Bundles the arguments of IUsuarioService.AtualizarGridUsuario: one user's column list for one
 * named grid in one module.
 */
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class AtualizarGridUsuarioContract : Core.ContractBase
    {
        #region [ Properties ]

        public int CodigoUsuario { get; set; }

        public String Modulo { get; set; }

        public String NomeGrid { get; set; }

        public IList<ColunaGridContract> Colunas { get; set; }

        #endregion
    }
}
