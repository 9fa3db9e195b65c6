using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    /// <summary>
    /// Adds nothing to the base repository.
    /// </summary>
    [ObjectMapAttribute("PedidoRepository")]
    public interface IPedidoRepository : IRepositoryBase<Pedido>
    {
    }
}
