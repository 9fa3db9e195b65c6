/*
 * Declares the Modulo repository contract: IRepositoryBase<Modulo> plus one parameterless Listar
 * returning IList<Modulo>.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Dominio.Repositorios.Seguranca
{
    [ObjectMap("ModuloRepository")]
    public interface IModuloRepository : IRepositoryBase<Modulo>
    {
        IList<Modulo> Listar();
    }
}
