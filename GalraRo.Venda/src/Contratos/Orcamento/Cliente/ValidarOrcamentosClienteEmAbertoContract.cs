using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;

namespace GalraRo.Venda.Contratos.Orcamento.Cliente
{
    /// <summary>
    /// The client's open orders found when a quote is validated, and whether a password is needed.
    /// </summary>
    public class ValidarOrcamentosClienteEmAbertoContract : ContractBase
    {
        public bool ExigirSenha { get; set; }
        public ListarPedidosEmAbertoContract Filtros { get; set; }
        public PageMessage<PedidoEmAbertoContract> Pedidos { get; set; }
    }
}
