/*
 * Extends IRepositoryBase for PedidoCancelado with one int-returning member, ObterUltimoID, shaped
 * like IItemCanceladoRepository.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("PedidoCanceladoRepository")]
    public interface IPedidoCanceladoRepository : IRepositoryBase<PedidoCancelado>
    {
        /// <summary>
        /// Retornar próximo ID para inserção
        /// </summary>
        int ObterUltimoID();
    }
}
