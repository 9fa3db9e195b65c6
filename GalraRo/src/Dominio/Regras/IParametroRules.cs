using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Parametro; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("ParametroRules")]
    public interface IParametroRules
    {
    }
}
