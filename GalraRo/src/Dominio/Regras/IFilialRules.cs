using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Filial; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("FilialRules")]
    public interface IFilialRules
    {
    }
}
