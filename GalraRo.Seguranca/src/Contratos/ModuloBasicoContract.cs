/*
 * Module summary returned by IModuloService.Listar; it has the same fields as ModuloContract, but
 * Funcionalidades is marked NoMap, and ListarFuncionalidades supplies a module's functionalities
 * separately.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class ModuloBasicoContract : ContractBase
    {
        public Int32 Codigo { get; set; }

        public String Nome { get; set; }

        public String Descricao { get; set; }

        public Boolean expandido { get; set; }

        [NoMap]
		public IList<FuncionalidadeContract> Funcionalidades { get; set; }
	}
}
