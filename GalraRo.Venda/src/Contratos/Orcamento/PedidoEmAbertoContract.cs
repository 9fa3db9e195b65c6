using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// An open order, transformed from the Pedido entity.
    /// </summary>
    public class PedidoEmAbertoContract : ContractBase
    {
        public int Numero { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataValidade { get; set; }
        public int NumeroPedidoGerado { get; set; }
        public double Valor { get; set; }
    }
}
