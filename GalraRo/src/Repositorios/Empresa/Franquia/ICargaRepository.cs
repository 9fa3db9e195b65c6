/*
 * Repository contract for Carga entities, adding ListarValidas, which takes a sales area code and
 * returns an IList of Carga.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Empresa.Franquia;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Empresa.Franquia
{
    [ObjectMap("CargaRepository")]
    public interface ICargaRepository : IRepositoryBase<Carga>
    {
        IList<Carga> ListarValidas(int codigoAreaVenda);
    }
}
