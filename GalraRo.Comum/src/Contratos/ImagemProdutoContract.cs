/*
 * Product image entry holding a name and a path, on ContractBase.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ImagemProdutoContract : ContractBase
    {
        public string Nome { get; set; }

        public string Caminho { get; set; }
    }
}
