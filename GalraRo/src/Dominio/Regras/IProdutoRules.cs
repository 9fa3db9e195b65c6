using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Produto; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("ProdutoRules")]
    public interface IProdutoRules
    {
    }
}
