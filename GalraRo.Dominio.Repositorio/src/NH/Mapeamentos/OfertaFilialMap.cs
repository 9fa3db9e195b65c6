/*
 * Maps a branch's price for an offered product to OFERTASFILIAL.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class OfertaFilialMap : ClassMap<OfertaFilial>
    {
        public OfertaFilialMap()
        {
            Table("OFERTASFILIAL");

            Id(m => m.Codigo).Column("ID").GeneratedBy.Assigned();

            Map(m => m.CodigoFilial, "FILIAL");
            Map(m => m.Preco, "PRECOUNIT");

            // CODPRO is matched to the product's Codigo property rather than its identifier, and
            // the product loads lazily with its own select.
            References(m => m.Produto).Fetch.Select().PropertyRef("Codigo").Column("CODPRO").LazyLoad();
        }
    }
}
