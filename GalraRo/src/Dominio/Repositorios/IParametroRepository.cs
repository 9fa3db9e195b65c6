/*
 * Reads a parameter value as a string by its internal name, cached unless usarCache is false, and
 * maps a name to a TipoParametro.
 */
using GalraRo.Comum.Enum;
using GalraRo.Core;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("ParametroRepository")]
    public interface IParametroRepository
    {
        string ObterParametro(string nomeInterno, bool usarCache = true);

        TipoParametro ObterTipoParametro(string nome);
    }
}
