/*
 * Persists LogCarga using only what RepositoryBase and ILogCargaRepository provide, with no
 * queries of its own.
 */
using GalraRo.Data;
using GalraRo.Empresa.Franquia.Repositorios.Mapeamentos;
using GalraRo.Entidades.Empresa.Franquia;
using GalraRo.Repositorios.Empresa.Franquia;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Empresa.Franquia.Repositorios
{

    public class LogCargaRepository : RepositoryBase<LogCarga>, ILogCargaRepository
    {
    }

}
