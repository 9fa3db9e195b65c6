namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

public class AgrupamentoMap : ClassMap<Agrupamento>
{
    public AgrupamentoMap()
    {
        Table("AGRUPAMENTO");

        // The key is assigned by the application and written through the property's backing field,
        // so the property can stay read-only.
        Id(m => m.Codigo).Access.BackingField().GeneratedBy.Assigned().Column("OID");

        Map(m => m.Grupo).CustomType("Int64").Access.BackingField().Column("RGRUPO");
        Map(m => m.Papel).Access.BackingField().Column("RPAPEL");
        Map(m => m.Valor).Access.BackingField().Column("VALOR");

        // Item is matched on its Codigo property rather than its identifier, and is loaded by its
        // own select only when first used.
        References(m => m.Item).LazyLoad().Fetch.Select().PropertyRef("Codigo").Column("RITEM");
    }
}

}
