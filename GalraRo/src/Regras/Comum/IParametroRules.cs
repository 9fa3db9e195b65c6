using GalraRo.Core;

namespace GalraRo.Regras.Comum
{
    /// <summary>
    /// Rules of Parametro; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMap("ParametroRules")]
    public interface IParametroRules
    {
    }
}
