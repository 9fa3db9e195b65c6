/*
 * Maps Promocao onto PROMOCAO with its start and end columns.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class PromocaoMap : FluentNHibernate.Mapping.ClassMap<Promocao>
    {
        public PromocaoMap()
        {
            this.Table("PROMOCAO");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Inicio, "INICIO");
            this.Map(m => m.Termino, "TERMINO");
            // Products link back through RPROMOCAO; saves and deletes cascade, and products
            // removed from the list are deleted.
            this.HasMany(m => m.Produtos).KeyColumn("RPROMOCAO").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
