/*
 * Holds one action of a functionality, tied to it by CodigoFuncionalidade, with permission and
 * selection flags.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class AcaoContract : ContractBase
    {
        public Int32 Codigo { get; set; }

        public String Sigla { get; set; }

        public String Descricao { get; set; }

        public Int32 CodigoFuncionalidade { get; set; }

        /// <summary>
        /// Nullable, so a permission can be true, false or null, while Selecionado always has a
        /// value.
        /// </summary>
        public Boolean? Permitido { get; set; }

        public Boolean Selecionado { get; set; }
    }
}
