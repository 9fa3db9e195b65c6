/*
 * Security module with code, name, description, an expandido flag and its functionalities, each
 * holding its own actions.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Seguranca
{
    public class ModuloContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Descricao { get; set; }

        public IList<FuncionalidadeContract> Funcionalidades { get; set; }

        public bool expandido { get; set; }
    }
}
