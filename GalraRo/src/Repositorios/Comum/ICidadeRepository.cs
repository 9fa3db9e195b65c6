/*
 * Declares Cidade storage plus ListarCidadesPorEstado, which returns the cities for an int state
 * code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("CidadeRepository")]
    public interface ICidadeRepository : IRepositoryBase<Cidade>
    {
        IList<Cidade> ListarCidadesPorEstado(int codigoEstado);
    }
}
