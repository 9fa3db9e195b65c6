/*
 * Maps Carga to the CargaFranquia table, with a database-generated ID, its sales area and its
 * product lines.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa.Franquia;

namespace GalraRo.Empresa.Franquia.Repositorios.Mapeamentos
{

    public class CargaMap : ClassMap<Carga>
    {

        public CargaMap()
        {
            Table("CargaFranquia");

            Id(m => m.Codigo, "ID").GeneratedBy.Identity();

            Map(m => m.Enviar);

            Map(m => m.DataLimite).Nullable();

            Map(m => m.Nome);

            
            // A RAREAVENDA value with no matching row yields a null AreaVenda instead of an
            // exception.
            References(m => m.AreaVenda, "RAREAVENDA").NotFound.Ignore().LazyLoad().Fetch.Select();

            // Saving or deleting a Carga cascades to its products. Items removed from the
            // collection are deleted.
            HasMany(m => m.Produtos).KeyColumn("IDCargaFranquia").NotFound.Ignore().LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }

    }

}
