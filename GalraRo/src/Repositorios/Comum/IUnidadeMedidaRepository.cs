/*
 * Repository contract for UnidadeMedida entities that adds one parameterless Listar returning an
 * IList of them.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("UnidadeMedidaRepository")]
    public interface IUnidadeMedidaRepository : IRepositoryBase<UnidadeMedida>
    {
        IList<UnidadeMedida> Listar();
    }
}
