/*
 * Holds a Produto string, seven quantity figures and PrazoEntregaFornecedor, all doubles, plus an
 * optional TipoVendaSobEncomenda; nothing here derives one quantity from another.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Enum;
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class EncomendaItemOrcamentoContract : GalraRo.Core.ContractBase
    {
        public string Produto { get; set; }
        public double Quantidade { get; set; }
        public double QuantidadeEstoque { get; set; }
        public double QuantidadeReservada { get; set; }
        public double QuantidadeDisponivel { get; set; }
        public double QuantidadeReservadaPedido { get; set; }
        public double QuantidadeDisponivelPedido { get; set; }
        public double QuantidadePedidosCompra { get; set; }
        public double PrazoEntregaFornecedor { get; set; }
        /// <summary>
        /// Nullable, so null marks that none was set; the enum comes from
        /// GalraRo.Orcamento.Comum.Enum.
        /// </summary>
        public Nullable<TipoVendaSobEncomenda> TipoVendaSobEncomenda { get; set; }
    }

}
