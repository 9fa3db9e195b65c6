/*
 * Describes one functionality inside a module, together with the actions listed for it in
 * AcoesCadastro.
 */
using GalraRo.Core;
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class FuncionalidadeContract : ContractBase
    {
        public Int32 Codigo { get; set; }

        public String Sigla { get; set; }

        public String Descricao { get; set; }

        public Boolean expandido { get; set; }

		/// <summary>
		/// Has no initializer, so it stays null until something assigns it.
		/// </summary>
		public IList<AcaoContract> AcoesCadastro { get; set; }
	}
}
