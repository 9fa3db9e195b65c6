/*
 * Repository contract for Estado entities that adds one parameterless Listar returning an IList of
 * Estado.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("EstadoRepository")]
    public interface IEstadoRepository : IRepositoryBase<Estado>
    {
        IList<Estado> Listar();
    }
}
