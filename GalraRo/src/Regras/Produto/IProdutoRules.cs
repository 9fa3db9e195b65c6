using GalraRo.Core;

namespace GalraRo.Regras.Produto
{
    /// <summary>
    /// Rules of Produto; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMap("ProdutoRules")]
    public interface IProdutoRules
    {
    }
}
