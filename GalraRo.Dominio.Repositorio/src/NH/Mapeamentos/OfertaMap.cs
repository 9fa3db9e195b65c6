namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class OfertaMap : ClassMap<Oferta>
    {
        public OfertaMap()
        {
            Table("OFERTASEST");

            Id(m => m.Codigo).Column("ID").GeneratedBy.Assigned();

            Map(m => m.DataInicial).Column("DTVALIDINI");
            Map(m => m.DataFinal).Column("DTVALIDFIN");
            Map(m => m.Preco).Column("PRECOUNIT");
            Map(m => m.QuantidadeOfertada, "QUANTOFER");
            Map(m => m.QuantidadeVendida, "QUANTVENDIDAOFERTA");
            Map(m => m.QuantidadeReserva, "QUANTRESERVADAOFERTA");
            // Computed in SQL on each load and never written. A missing sold or reserved count
            // counts as zero. Example: 100 offered, 30 sold and NULL reserved gives 70.
            Map(m => m.QuantidadeDisponivel).Formula("QUANTOFER - isnull(QUANTVENDIDAOFERTA, 0) - isnull(QUANTRESERVADAOFERTA, 0)");

            References(m => m.Produto).LazyLoad().Column("CODPRO").Fetch.Select();

            // The sales area is matched on the two columns AREAVENDA and CODPRO, which mirror its
            // key of area code plus product; CODPRO is written through Produto, so this reference
            // only reads.
            References(m => m.AreaVenda)
                .LazyLoad()
                .Columns("AREAVENDA", "CODPRO")
                .Not.Insert().Not.Update()
                .Fetch.Select();

            References(m => m.Item).LazyLoad().Fetch.Select().PropertyRef("Codigo").Column("ITEM");

            // Branch offers are those of the offer's product (CODPRO). Changes cascade, and
            // removed entries are deleted.
            HasMany(m => m.OfertasFiliais)
                .KeyColumn("CODPRO")
                .PropertyRef("Produto")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            // Payment methods come through AGRUPAMENTO rows whose RGRUPO equals this offer's Item
            // and whose RPAPEL is 27790. Rows with any other role are ignored.
            HasManyToMany(m => m.FormasPagamento)
                .Table("AGRUPAMENTO")
                .ParentKeyColumn("RGRUPO")
                .PropertyRef("Item")
                .ChildKeyColumn("RITEM")
                .ChildPropertyRef("Codigo")
                .Where(string.Format("RPAPEL = {0}", 27790))
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
        }
    }
}
