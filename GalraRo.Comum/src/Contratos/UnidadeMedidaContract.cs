/*
 * Unit of measure contract where Nome is tagged with the Map path Item.Nome, while Codigo and
 * Sigla are not.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class UnidadeMedidaContract: ContractBase
    {
        public int Codigo { get; set; }

        [Map("Item.Nome")]
        public string Nome { get; set; }
        public string Sigla { get; set; }
    }
}
