/*
 * Contract, not built on IRepositoryBase, that returns parameter values as strings by internal
 * name, optionally together with an oid, and a TipoParametro by name.
 */
using GalraRo.Comum;
using GalraRo.Core;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("ParametroRepository")]
    public interface IParametroRepository
    {
        string ObterParametro(string nomeInterno);
        string ObterParametro(string nomeInterno, int oid);
        TipoParametro ObterTipoParametro(string nome);
    }
}
