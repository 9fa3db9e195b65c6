/*
 * Repository contract for Modulo entities that adds one parameterless Listar returning an IList.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("ModuloRepository")]
    public interface IModuloRepository : IRepositoryBase<Modulo>
    {
        IList<Modulo> Listar();
    }
}
