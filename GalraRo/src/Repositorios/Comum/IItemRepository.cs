/*
 * Repository contract for Item entities, adding a lookup by an item code given as a string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("ItemRepository")]
    public interface IItemRepository : IRepositoryBase<Item>
    {
        Item ObterPorCodigoItem(string codigoItem);
    }
}
