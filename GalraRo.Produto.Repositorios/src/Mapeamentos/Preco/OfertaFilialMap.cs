/*
 * Maps per-branch offer prices in OFERTASFILIAL, each tied lazily to a product and a branch.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class OfertaFilialMap : ClassMap<OfertaFilial>
    {
        public OfertaFilialMap()
        {
            Table("OFERTASFILIAL");
            Id(m => m.Codigo, "ID");
            Map(m => m.Preco, "PRECOUNIT");

            References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
            // Joins on the branch's Codigo property instead of its identifier.
            References(m => m.Filial, "FILIAL").PropertyRef("Codigo").LazyLoad().Fetch.Select();
        }
    }
}
