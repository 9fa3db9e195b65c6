/*
 * Address classification contract whose category code and name are tagged with Map paths under
 * Categoria, while its own Codigo has no attribute.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class ClassificacaoEnderecoPessoaContract : ContractBase
    {
        public int Codigo { get; set; }

        [Map("Categoria.Codigo")]
        public int CodigoCategoria { get; set; }

        [Map("Categoria.Nome")]
        public string NomeCategoria { get; set; }
    }
}
