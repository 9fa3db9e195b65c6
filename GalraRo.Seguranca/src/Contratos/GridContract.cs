/*
 * Holds the grid layout that ObterGridUsuario and AtualizarGridUsuario return: a module, a grid
 * name and its columns.
 */
using GalraRo.Core;
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class GridContract : ContractBase
    {
        #region [ Properties ]

        public Int32 Codigo { get; set; }

        public String Modulo { get; set; }

        public String Nome { get; set; }

        public IList<ColunaGridContract> Colunas { get; set; }

        #endregion
    }
}
