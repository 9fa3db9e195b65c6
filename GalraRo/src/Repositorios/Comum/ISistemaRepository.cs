/*
 * Contract with one call that returns the DLL version as a string.
 */
using GalraRo.Core;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("SistemaRepository")]
    public interface ISistemaRepository
    {
        string ObterVersaoDll();
    }
}
