/*
 * Maps per-branch product stock rows in table ITEMFILEST for NHibernate, one row per product and
 * branch, with plain columns for the on-hand, reserved, minimum-sale, in-transit, supplier-order
 * and undelivered quantities.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto.Estoque;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Estoque
{
    public class EstoqueProdutoFilialMap : ClassMap<EstoqueProdutoFilial>
    {
        public EstoqueProdutoFilialMap()
        {
            Table("ITEMFILEST");
            // The identity is the pair (CODPRO, FILIAL) in that order, so any reference to this
            // entity must list its columns as product first, then branch.
            CompositeId()
                .KeyReference(x => x.Produto, new string[1] { "CODPRO" })
                .KeyProperty(x => x.CodigoFilial, "FILIAL");
            Map(m => m.Quantidade, "QUANT");
            Map(m => m.QuantidadeReservada, "QTDERESERV");
            Map(m => m.QuantidadeMinimaVenda, "VENDAMINIMA");
            Map(m => m.QuantidadeTransito, "QTDETRANSITO");
            Map(m => m.QuantidadePedidoFornecedor, "QTDEPED");
            // ENTREXP and ENTRFUT are the only columns here marked Nullable.
            Map(m => m.QuantidadeNaoEntregueExpedicao, "ENTREXP").Nullable();
            Map(m => m.QuantidadeNaoEntregueFutura, "ENTRFUT").Nullable();
        }
    }
}
