/*
 * Functionality with code, description and abbreviation, owning its list of AcaoContract entries
 * and an expandido flag.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Seguranca
{
    public class FuncionalidadeContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public string Sigla { get; set; }

        public IList<AcaoContract> AcoesCadastro { get; set; }

        public bool expandido { get; set; }
    }
}
