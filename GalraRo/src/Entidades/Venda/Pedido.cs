/*
 * A sales order or quote with its items, client, branch and seller. Cancellation works in layers.
 * PermitidoCancelar checks the seller and the current situation. CancelarItens records a
 * PedidoCancelado with one ItemCancelado per selected item and cancels each matching ItemPedido.
 * CancelarPedido then marks the order cancelled once no item remains uncancelled. OrdernarItens
 * regroups items so that each base item is followed by the items sharing its tint code.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento.Cancelamento;
using GalraRo.Venda.Excecoes.Orcamento;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Entidades.Venda
{
    public class Pedido : DomainBaseRepository<Pedido, IPedidoRepository>
    {
        private bool _orcamentoUnificado;
        private int _numero;

        /// <summary>
        /// Either returns true or throws. A seller who is found but does not manage other sellers
        /// is refused, and so is an order that is already cancelled. An unknown seller code passes
        /// the first check.
        /// </summary>
        public virtual bool PermitidoCancelar(string codigoVendedor)
        {
            Vendedor.Vendedor vendedor = Entidades.Vendedor.Vendedor.Repository.Obter(codigoVendedor);
            if (vendedor != null && !vendedor.GerenciaOutrosVendedores)
                throw new VendedorNaoPermitidoCancelarOrcamentoException();

            if (Situacao == GalraRo.Comum.SituacaoVenda.Cancelado)
                throw new OrcamentoJaCanceladoException();

            return true;
        }

        public virtual List<ItemPedido> OrdernarItens()
        {
            List<ItemPedido> listaOrdenada = new List<ItemPedido>();
            var itens = Itens;

            // Items whose product is type B act as heads, each followed by every other item with
            // the same CodigoTinta. For example, head A (tint 7) is followed by item C (tint 7),
            // then head B (tint 9) by item D.
            var itensPai = Itens.Where(i => i.Produto.TipoComponente == "B").ToList();

            foreach (var itemPai in itensPai)
            {
                listaOrdenada.Add(itemPai);

                var itensFilho = Itens.Where(i => i.CodigoTinta == itemPai.CodigoTinta && i.Codigo != itemPai.Codigo);

                foreach (var itemFilho in itensFilho)
                    listaOrdenada.Add(itemFilho);
            }

            // Any item not yet placed, matched by Codigo, is appended at the tail in its original
            // relative order.
            foreach (ItemPedido item in Itens)
            {
                if (listaOrdenada.Where(i => i.Codigo == item.Codigo).ToList().Count() == 0)
                    listaOrdenada.Add(item);
            }

            // Itens is emptied before returning, so the returned list is the only holder of the
            // items in their new order.
            Itens.Clear();

            return listaOrdenada;
        }

        public virtual void CancelarItens(int numeroPedido, CancelarOrcamentoContract itensACancelar)
        {
            // At least one selected item is required; otherwise the method throws before anything
            // is loaded or created.
            if (itensACancelar.Itens == null || !itensACancelar.Itens.Any())
                throw new DomainLayerException("Nenhum item selecionado");

            var pedidoCancelado = new PedidoCancelado
            {
                Pedido = Repository.Get(numeroPedido),
                Data = DateTime.Now,
                Motivo = Motivo.Repository.Get(itensACancelar.CodigoMotivo),
                CodigoUsuario = 1,
                SituacaoComissao = 0,
                SituacaoFinanceira = itensACancelar.SituacaoFinanceira,
                SituacaoFiscal = itensACancelar.SituacaoFiscal,
                ObservacaoFinanceira = itensACancelar.ObservacaoSituacaoFinanceira,
                ObservacaoFiscal = itensACancelar.ObservacaoSituacaoFiscal,
                DataSituacaoFinanceira = DateTime.Now,
                DataSituacaoFiscal = DateTime.Now,
                DataSituacaoComissao = DateTime.Now,
                Vendedor = Vendedor,
                ItensCancelados = new List<ItemCancelado>()
            };

            // Item codes count up from the highest existing ID: with a last ID of 40 and three
            // items, they get 41, 42 and 43.
            var codigoItemCancelado = ItemCancelado.Repository.ObterUltimoID();

            foreach (var item in itensACancelar.Itens)
            {
                codigoItemCancelado += 1;

                // Observacao precedence: the item's own text, then the text of the type B item in
                // the same request sharing its CodigoTinta, then the request-wide Observacao.
                var itemCancelado = new ItemCancelado
                {
                    Codigo = codigoItemCancelado,
                    Pedido = pedidoCancelado.Pedido,
                    ItemPedido = ItemPedido.Repository.Get(item.Codigo),
                    Observacao =
                        !string.IsNullOrEmpty(item.ObservacaoItem)
                            ? item.ObservacaoItem
                            : !(itensACancelar.Itens.FirstOrDefault(i => i.CodigoTinta == item.CodigoTinta && i.TipoComponente == "B") == null ||
                              string.IsNullOrEmpty(
                                  itensACancelar.Itens.FirstOrDefault(i => i.CodigoTinta == item.CodigoTinta && i.TipoComponente == "B").
                                      ObservacaoItem))
                                ? itensACancelar.Itens.FirstOrDefault(i => i.CodigoTinta == item.CodigoTinta && i.TipoComponente == "B").
                                      ObservacaoItem
                                : itensACancelar.Observacao,
                    Quantidade = item.Quantidade,
                    Preco = item.Preco,
                    CodigoProduto = item.CodigoProduto,
                    Filial = Filial,
                    PedidoCancelado = pedidoCancelado
                };

                pedidoCancelado.ItensCancelados.Add(itemCancelado);
                // The order item is loaded again by code and cancelled through
                // ItemPedido.CancelarItem, which releases its reservations and marks it cancelled.
                ItemPedido itemPedido = ItemPedido.Repository.Get(item.Codigo);
                itemPedido.CancelarItem();
            }

            // The cancellation header also takes the highest existing ID plus one, assigned after
            // all items are built and just before saving.
            pedidoCancelado.Codigo = PedidoCancelado.Repository.ObterUltimoID() + 1;
            pedidoCancelado.Salvar();
        }

        public virtual void CancelarPedido()
        {
            // An order with no items, or only cancelled ones, becomes Cancelado; otherwise
            // Situacao is left unchanged.
            var itensNaoCancelados = Itens.Where(i => i.SituacaoFaturamento != SituacaoDeFaturamento.Cancelado);
            if (itensNaoCancelados == null || !itensNaoCancelados.Any())
                Situacao = GalraRo.Comum.SituacaoVenda.Cancelado;
        }

        public virtual Pessoa Cliente { get; set; }

        public virtual DateTime DataCriacao { get; set; }

        public virtual DateTime DataValidade { get; set; }

        public virtual string DescricaoSituacao
        {
            get
            {
                return EnumHelper.GetItemDescription(typeof(GalraRo.Comum.SituacaoVenda), Situacao.ToString());
            }
        }

        public virtual Filial Filial { get; set; }

        public virtual IList<ItemPedido> Itens { get; set; }

        public virtual int Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public virtual int? NumeroLista { get; set; }

        public virtual int NumeroPedidoGerado { get; set; }

        public virtual GalraRo.Comum.SituacaoVenda Situacao { get; set; }

        public virtual int SituacaoConferencia { get; set; }

        public virtual TipoOperacao TipoOperacao { get; set; }

        public virtual double Valor { get; set; }

        /// <summary>
        /// Indica se um orçamento está vencido.
        /// </summary>
        public virtual bool Vencido
        {
            // Compares dates without time, so an order valid until today is not overdue yet; it
            // becomes overdue the next day.
            get { return DataValidade.GetWithoutTime() < DateTime.Now.GetWithoutTime(); }
        }

        public virtual Venda Venda { get; set; }

        public virtual Vendedor.Vendedor Vendedor { get; set; }

        /// <summary>
        /// Verifica se o orçamento é uma transferência automática/franquia
        /// </summary>
        public virtual bool OrcamentoTransferenciaAutomatica
        {
            // A null NumeroLista compares as false, so only a positive value counts.
            get { return NumeroLista > 0; }
        }

        /// <summary>
        /// Verifica se o orçamento possui itens de outros vendedores.
        /// </summary>
        public virtual bool OrcamentoUnificado
        {
            get
            {
                // Computed from Itens on every read: true when any item has a seller with a
                // non-blank code.
                return
                    Itens.Where(i => i.Vendedor != null && !string.IsNullOrEmpty(i.Vendedor.Codigo.Trim()))
                         .Count() > 0;
            }
            set
            {
                this._orcamentoUnificado = value;
            }
        }
        /// <summary>
        /// Verifica se o pedido possui CPF/CNPJ do Cliente
        /// </summary>
        public virtual bool PossiuCPFCNPJCliente
        {
            get
            {
                // Requires a client with a positive code and a non-empty CpfCnpj.
                return Cliente != null && Cliente.Codigo > 0 && !string.IsNullOrEmpty(Cliente.CpfCnpj);
            }
        }
    }
}
