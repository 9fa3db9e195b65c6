/*
 * Data contract for an order being cancelled: number, date, status text and value, the client's
 * name through [Map] on Cliente.Nome, and two flags for unified and automatic-transfer orders. It
 * also lists the numbers of orders generated from a unified order and the item contracts of the
 * order.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento.Cancelamento
{
    /// <summary>
    /// An order opened for cancellation, transformed from the Pedido entity, with its items.
    /// </summary>
    public class CancelamentoOrcamentoContract : ContractBase
    {
        public int Numero { get; set; }
        public DateTime DataCriacao { get; set; }
        public string DescricaoSituacao { get; set; }
        public double Valor { get; set; }
        [Map("Cliente.Nome")]
        public string NomeCliente { get; set; }
        public bool OrcamentoUnificado { get; set; }
        public bool OrcamentoTransferenciaAutomatica { get; set; }
        public IList<int> PedidosGeradosOrcamentoUnificado { get; set; }
        public IList<ItemCancelamentoOrcamentoContract> Itens { get; set; }
    }
}
