using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Estado; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("EstadoRules")]
    public interface IEstadoRules
    {
    }
}
