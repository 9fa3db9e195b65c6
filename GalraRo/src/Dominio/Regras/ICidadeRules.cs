using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Cidade; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("CidadeRules")]
    public interface ICidadeRules
    {
    }
}
