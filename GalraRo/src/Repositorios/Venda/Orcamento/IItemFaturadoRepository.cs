using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Venda.Faturamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    /// <summary>
    /// Repository for invoiced items, resolved by the ObjectMap key "ItemFaturadoRepository"; both
    /// lookups take the order item code.
    /// </summary>
    [ObjectMap("ItemFaturadoRepository")]
    public interface IItemFaturadoRepository : IRepositoryBase<ItemFaturado>
    {
        /// <summary>
        /// Obter o número de carga montada do produto.
        /// </summary>
        int ObterNumeroCargaMontadaProduto(int codigoItem);

        /// <summary>
        /// Obter Item Faturado por Item
        /// </summary>
        ItemFaturado ObterPorItemPedido(int codigoItem);
    }
}
