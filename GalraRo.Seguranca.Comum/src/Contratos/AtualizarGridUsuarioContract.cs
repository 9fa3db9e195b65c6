/*
 * Groups a user code, module name, grid name and a column list into one ContractBase-derived
 * contract.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Comum.Contratos
{
    public class AtualizarGridUsuarioContract : ContractBase
    {
        public int CodigoUsuario { get; set; }
        public string Modulo { get; set; }
        public string NomeGrid { get; set; }
        public IList<ColunaGridContract> Colunas { get; set; }
    }
}
