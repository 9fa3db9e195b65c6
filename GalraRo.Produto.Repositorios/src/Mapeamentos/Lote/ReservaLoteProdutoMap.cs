/*
 * Maps lot reservations in RESERVALOTE, where each row reserves a quantity of one product lot for
 * one order item. The lot reference writes the FILIAL and CODPRO columns, and the branch and stock
 * references reuse them read-only, so changing branch or product means setting LoteProduto. Every
 * reference is lazy and is loaded with its own select.
 */
using System;
using System.Linq.Expressions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Venda;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Lote
{
    public class ReservaLoteProdutoMap : ClassMap<ReservaLoteProduto>
    {
        public ReservaLoteProdutoMap()
        {
            this.Table("RESERVALOTE");
            this.Id((Expression<Func<ReservaLoteProduto, object>>)(m => m.Codigo), "ID");
            this.Map((Expression<Func<ReservaLoteProduto, object>>)(m => m.Quantidade), "QUANT");
            // The three columns are matched in this order to LoteProduto's composite key.
            this.References<LoteProduto>((Expression<Func<ReservaLoteProduto, LoteProduto>>)(m => m.LoteProduto)).Columns("FILIAL", "CODPRO", "LOTEINTERNO").LazyLoad().Fetch.Select();
            this.References<ItemPedido>((Expression<Func<ReservaLoteProduto, ItemPedido>>)(m => m.ItemPedido), "RITEM").LazyLoad().Fetch.Select();
            // FILIAL joins on Filial.Codigo via PropertyRef rather than on Filial's id, and the
            // same column also feeds the lot and stock keys; the lot reference writes it.
            this.References<Filial>((Expression<Func<ReservaLoteProduto, Filial>>)(m => m.Filial), "FILIAL").PropertyRef("Codigo").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            // The column order CODPRO, FILIAL follows the product-then-branch composite id of
            // EstoqueProdutoFilialMap.
            this.References<EstoqueProdutoFilial>((Expression<Func<ReservaLoteProduto, EstoqueProdutoFilial>>)(m => m.Estoque)).Columns("CODPRO", "FILIAL").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
        }
    }
}
