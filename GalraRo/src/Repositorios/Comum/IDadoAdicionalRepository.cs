/*
 * Repository contract for DadoAdicional entities, adding a lookup that takes an int item code and
 * an int type code and returns one DadoAdicional.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("DadoAdicionalRepository")]
    public interface IDadoAdicionalRepository : IRepositoryBase<DadoAdicional>
    {
        DadoAdicional ObterPorTipo(int codigoItem, int codigoTipo);
    }
}
