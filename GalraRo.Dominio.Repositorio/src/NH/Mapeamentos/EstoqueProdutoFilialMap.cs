/*
 * Maps each branch's stock of a product to ITEMFILEST.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class EstoqueProdutoFilialMap : ClassMap<EstoqueProdutoFilial>
    {
        public EstoqueProdutoFilialMap()
        {
            Table("ITEMFILEST");

            // The key pairs the product with the branch code, so each row holds one product's
            // quantities at one branch, and a second row for the same pair clashes.
            CompositeId()
                .KeyReference(m => m.Produto, "CODPRO")
                .KeyProperty(m => m.CodigoFilial, "FILIAL");

            Map(m => m.Quantidade, "QUANT");
            Map(m => m.QuantidadeReservada, "QTDERESERV");
            Map(m => m.QuantidadeMinimaVenda, "VENDAMINIMA");
            Map(m => m.QuantidadeTransito, "QTDETRANSITO");
        }
    }
}
