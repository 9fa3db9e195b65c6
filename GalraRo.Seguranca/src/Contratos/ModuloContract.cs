/*
 * Module with its functionalities nested, each carrying its own actions;
 * UsuarioEdicaoContract.Modulos holds a list of these.
 */
using GalraRo.Core;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class ModuloContract : ContractBase
    {
        public Int32 Codigo { get; set; }

        public String Nome { get; set; }

        public String Descricao { get; set; }

        public Boolean expandido { get; set; }

		public IList<FuncionalidadeContract> Funcionalidades { get; set; }
	}
}
