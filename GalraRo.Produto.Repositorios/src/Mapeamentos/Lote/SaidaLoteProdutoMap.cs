/*
 * Maps lot outputs in SAIDALOTE, where each row records a quantity leaving a product lot, tied to
 * an order item and its outgoing invoice item. Columns are shared: FILIAL, CODPRO, LOTEINTERNO and
 * ITEMPEDIDO are written by the Filial, Produto, LoteInterno and ItemPedido mappings, while the
 * LoteProduto and ItemNotaFiscal references only read them.
 */
using System;
using System.Linq.Expressions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Venda;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Lote
{
    public class SaidaLoteProdutoMap : ClassMap<SaidaLoteProduto>
    {
        public SaidaLoteProdutoMap()
        {
            this.Table("SAIDALOTE");
            this.Id((Expression<Func<SaidaLoteProduto, object>>)(m => m.Codigo), "ID");
            this.Map((Expression<Func<SaidaLoteProduto, object>>)(m => m.Quantidade), "QUANT");
            this.Map((Expression<Func<SaidaLoteProduto, object>>)(m => m.Atualizado), "ATUALIZADO");
            // LOTEINTERNO is also the last column of the LoteProduto reference, so both mappings
            // read the same value; the reference, whose columns the other properties write, is
            // read-only.
            this.Map((Expression<Func<SaidaLoteProduto, object>>)(m => m.LoteInterno), "LOTEINTERNO");
            this.References<LoteProduto>((Expression<Func<SaidaLoteProduto, LoteProduto>>)(m => m.LoteProduto)).Columns("FILIAL", "CODPRO", "LOTEINTERNO").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            // This reference writes CODPRO, which the lot reference reads back.
            this.References<global::GalraRo.Entidades.Produto.Produto>((Expression<Func<SaidaLoteProduto, global::GalraRo.Entidades.Produto.Produto>>)(m => m.Produto), "CODPRO").LazyLoad().Fetch.Select();
            this.References<ItemPedido>((Expression<Func<SaidaLoteProduto, ItemPedido>>)(m => m.ItemPedido), "ITEMPEDIDO").LazyLoad().Fetch.Select();
            // ITEMPEDIDO is joined to the invoice item's ItemPedido property (nameof yields that
            // string) rather than its id. The invoice item is thus found through the order item it
            // belongs to.
            this.References<ItemNotaFiscalSaida>((Expression<Func<SaidaLoteProduto, ItemNotaFiscalSaida>>)(m => m.ItemNotaFiscal), "ITEMPEDIDO").PropertyRef(nameof(ItemPedido)).LazyLoad().Not.Insert().Not.Update().Fetch.Select();
            // Unlike the reservation map, this branch reference is writable and supplies FILIAL
            // for the lot reference.
            this.References<Filial>((Expression<Func<SaidaLoteProduto, Filial>>)(m => m.Filial), "FILIAL").PropertyRef("Codigo").LazyLoad().Fetch.Select();
        }
    }
}
