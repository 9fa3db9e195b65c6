using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    /// <summary>
    /// Repository for cancelled items, resolved by the ObjectMap key "ItemCanceladoRepository",
    /// which must match the implementation's registration.
    /// </summary>
    [ObjectMap("ItemCanceladoRepository")]
    public interface IItemCanceladoRepository : IRepositoryBase<ItemCancelado>
    {
        /// <summary>
        /// Retornar próximo ID para inserção
        /// </summary>
        int ObterUltimoID();
    }
}
