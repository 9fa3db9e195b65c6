/*
 * Same fields as ModuloContract, except that Funcionalidades here carries the NoMap attribute from
 * GalraRo.Core.Reflection.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos.Seguranca
{
    public class ModuloBasicoContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Descricao { get; set; }

        public bool expandido { get; set; }

        [NoMap]
        public IList<FuncionalidadeContract> Funcionalidades { get; set; }
    }
}
