/*
 * Category contract where Nome carries a Map attribute naming the path Categoria.Nome and Codigo
 * has none.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class CategoriaContract: ContractBase
    {
        public int Codigo { get; set; }

        [Map("Categoria.Nome")]
        public string Nome { get; set; }
    }
}
