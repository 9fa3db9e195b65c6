/*
 * A line of a sales order or quote, tying a product, quantity and price to the branches and
 * invoices involved in its delivery. CancelarItem releases what the item holds (lot reservations,
 * offer reservations and an invoiced-item record) and then marks the item cancelled.
 * Pedido.CancelarItens calls it for each selected item. EmTransito and the derived properties only
 * read the linked invoices and product.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Entidades.Vendedor;
using GalraRo.Entidades.Venda.Faturamento;
using GalraRo.Repositorios.Produto.Lote;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda;
using System;
using System.Collections.Generic;

namespace GalraRo.Entidades.Venda
{
    public class ItemPedido : DomainBaseRepository<ItemPedido, IItemPedidoRepository>
    {
        /// <summary>
        /// Verifica se o item está em trânsito, ou seja possui nota fiscal robô, mas a transferência ainda não foi finalizada
        /// pela filial fornecedora.
        /// </summary>
        public virtual bool EmTransito()
        {
            // An invoice counts only when present, not cancelled and with Atualizada still zero;
            // either the pickup or the transfer invoice is enough.
            return (NotaFiscalRetirada != null && NotaFiscalRetirada.DataCancelamento == null && NotaFiscalRetirada.Atualizada == 0)
                || (NotaFiscalTransferencia != null && NotaFiscalTransferencia.DataCancelamento == null && NotaFiscalTransferencia.Atualizada == 0);
        }

        public virtual void CancelarItem()
        {
            // Lot reservations are released only for reserved items that are not pending stock and
            // not yet invoiced, in an order with a positive NumeroLista where no item carries its
            // own seller.
            if (Reserva == "S" && PendenteEstoque != "*" && (NotaFiscalFaturamento == null || NotaFiscalFaturamento.Codigo == 0)
                && this.Pedido.NumeroLista > 0 && !this.Pedido.OrcamentoUnificado)
            {
                // Branch choice: FilialRetirada when its code is "02" and no pickup invoice is
                // linked; FilialTransferencia when its code is "03", a pickup invoice exists and
                // no transfer or billing invoice does; otherwise the item's own Filial.
                string codigoFilialComEstoque = null;

                //caso tenha uma transferência automática e exista a nota de retirada da nota de transferência 
                //e as notas fiscais de transferência e faturamento ainda não tenham sido vinculadas
                if (FilialRetirada != null && FilialRetirada.Codigo == "02" && (NotaFiscalRetirada == null || NotaFiscalRetirada.Codigo == 0))
                {
                    codigoFilialComEstoque = FilialRetirada.Codigo;
                }
                else if (FilialTransferencia != null && FilialTransferencia.Codigo == "03" && NotaFiscalRetirada != null && NotaFiscalRetirada.Codigo > 0
                    && (NotaFiscalTransferencia == null || NotaFiscalTransferencia.Codigo == 0) && (NotaFiscalFaturamento == null || NotaFiscalFaturamento.Codigo == 0))
                {
                    codigoFilialComEstoque = FilialTransferencia.Codigo;
                }
                else
                {
                    codigoFilialComEstoque = Filial.Codigo;
                }

                if (ReservaLote.Count > 0)
                {
                    // With GRUPO_OFERTAS equal to S, each reserved lot's promotion quantity drops
                    // by what this item reserved, clamped at zero: 5 reserved minus 8 gives 0, not
                    // -3.
                    if (Parametro.Igual("GRUPO_OFERTAS", "S", false))
                    {
                        foreach (ReservaLoteProduto reservaLote in ReservaLote)
                        {
                            LotePromocao promocaoLote = LotePromocao.Repository.Obter(Produto.Codigo, reservaLote.LoteProduto.LoteInterno);
                            if (promocaoLote != null)
                                promocaoLote.QuantidadeReservada = ((promocaoLote.QuantidadeReservada - reservaLote.Quantidade) > 0) ? (promocaoLote.QuantidadeReservada - reservaLote.Quantidade) : 0;
                        }
                    }

                    // The lot reservations are dropped whether or not the parameter is set, as
                    // long as there were any.
                    ReservaLote.Clear();
                }
            }

            // Runs even when the reservation conditions above fail; without GRUPO_OFERTAS set to
            // S, the whole item quantity is returned to the offer's reservation, also clamped at
            // zero.
            if (ItemOferta > 0)
            {
                if (!Parametro.Igual("GRUPO_OFERTAS", "S", false))
                {
                    Oferta oferta = Oferta.Repository.ObterOfertaPorProdutoEItemOferta(Produto.Codigo.ToInt32(), ItemOferta.Value);
                    if (oferta != null)
                        oferta.QuantidadeReserva = ((oferta.QuantidadeReserva - Quantidade) > 0) ? (oferta.QuantidadeReserva - Quantidade) : 0;
                }
            }

            // A matching invoiced-item record, if any, is stamped as cancelled at the current
            // time.
            ItemFaturado itemFaturado = ItemFaturado.Repository.ObterPorItemPedido(Codigo);
            if (itemFaturado != null)
                itemFaturado.DataCancelamento = DateTime.Now;

            HistoricoPedido historicoPedido = new HistoricoPedido()
            {
                Data = System.DateTime.Now,
                Filial = this.Pedido.Filial,
                Pedido = this.Pedido,
                SituacaoVenda = this.Pedido.Situacao,
                SituacaoConferencia = this.Pedido.SituacaoConferencia,
                Historico = "O produto de código {?} foi cancelado"
            };

            // Final state: cancelled, unreserved, with no billing type, and fully delivered since
            // QuantidadeEntregue equals Quantidade; Pedido.CancelarPedido relies on
            // SituacaoFaturamento being Cancelado.
            SituacaoFaturamento = SituacaoDeFaturamento.Cancelado;
            TipoFaturamento = null;
            Reserva = "N";
            DataCancelamento = DateTime.Now;
            QuantidadeEntregue = Quantidade;
        }

        public virtual int Codigo { get; set; }

        public virtual int CodigoCor { get; set; }

        public virtual int CodigoTinta { get; set; }

        public virtual DateTime? DataCancelamento { get; set; }

        public virtual string DescricaoSituacaoDeFaturamento
        {
            get
            {
                // Finds the enum's description for the current SituacaoFaturamento by the value's
                // name.
                return EnumHelper.GetItemDescription(typeof(SituacaoDeFaturamento), SituacaoFaturamento.ToString());
            }
        }

        public virtual int Encomenda { get; set; }

        public virtual Filial Filial { get; set; }

        public virtual Filial FilialRetirada { get; set; }

        public virtual Filial FilialTransferencia { get; set; }

        public virtual int? ItemOferta { get; set; }

        public virtual Pedido Pedido { get; set; }

        public virtual double Preco { get; set; }

        public virtual Produto.Produto Produto { get; set; }

        public virtual double Quantidade { get; set; }

        public virtual double QuantidadeEntregue { get; set; }

        public virtual double QuantidadeRestanteEntrega { get; set; }

        public virtual IList<ReservaLoteProduto> ReservaLote { get; set; }

        public virtual IList<SaidaLoteProduto> SaidaLote { get; set; }

        public virtual SituacaoDeFaturamento SituacaoFaturamento { get; set; }

        public virtual string PendenteEstoque { get; set; }

        public virtual TipoEntrega TipoEntrega { get; set; }

        public virtual string Unidade { get; set; }

        public virtual string Carga { get; set; }

        public virtual DateTime? DataPrevisaoEntrega { get; set; }

        /// <summary>
        /// Preco 2.5 and Quantidade 4 give 10, with no rounding.
        /// </summary>
        public virtual double PrecoTotal
        {
            get { return Preco * Quantidade; }
        }

        public virtual TiposFaturamentoItemOrcamento? TipoFaturamento { get; set; }

        public virtual NotaFiscalSaida NotaFiscalRetirada { get; set; }

        public virtual NotaFiscalSaida NotaFiscalTransferencia { get; set; }

        public virtual NotaFiscalSaida NotaFiscalFaturamento { get; set; }

        public virtual bool ProdutoTipoCorante
        {
            get
            {
                // True for items with a colour code whose product is not type B; type B items are
                // the group heads in Pedido.OrdernarItens. Needs Produto to be set.
                return CodigoCor > 0 && Produto.TipoComponente != "B";
            }
        }

        public virtual string Reserva { get; set; }

        public virtual Vendedor.Vendedor Vendedor { get; set; }
    }
}
