/*
 * Describes a quote's history: update date, number, total, customer, branch and seller names, and
 * a paged set of history entries.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Data.Pagging;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class HistoricoOrcamentoContract : ContractBase
    {
        [Map("DataAtualizacao")]
        public DateTime? Data { get; set; }
        public PageMessage<ItemHistoricoOrcamentoContract> Itens { get; set; }
        /// <summary>
        /// The Map attribute ties this flat property to the nested path Cliente.Nome. Data and the
        /// other name fields follow the same pattern.
        /// </summary>
        [Map("Cliente.Nome")]
        public string NomeCliente { get; set; }
        [Map("Filial.Nome")]
        public string NomeFilial { get; set; }
        [Map("Vendedor.Nome")]
        public string NomeVendedor { get; set; }
        public int? Numero { get; set; }
        public double ValorTotal { get; set; }
    }
}
