/*
 * Declares Aditivo storage with two lookups by item code and type code: one returns the Aditivo,
 * the other an int code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("AditivoRepository")]
    public interface IAditivoRepository : IRepositoryBase<Aditivo>
    {
        Aditivo ObterPorTipo(int codigoItem, int codigoTipo);

        int ObterCodigoItemPorTipo(int codigoItem, int codigoTipo);
    }
}
