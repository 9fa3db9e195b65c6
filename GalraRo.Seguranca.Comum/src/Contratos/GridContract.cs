/*
 * Describes a grid by code, name and module, and holds its columns as a list of ColunaGridContract
 * entries.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Comum.Contratos
{
    public class GridContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Modulo { get; set; }
        public IList<ColunaGridContract> Colunas { get; set; }
    }
}
