/*
 * Declares an entity that holds only an integer Codigo and is persisted through its own repository
 * type, IPedidoCompraRepository.
 */
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Compra;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Venda;

namespace GalraRo.Entidades.Compra
{
    public class PedidoCompra : DomainBaseRepository<PedidoCompra, IPedidoCompraRepository>
    {
        #region Propriedades
        public virtual int Codigo { get; set; }
        #endregion
    }
}
