/*
 * Maps products to PRODUTOCAD and adds columns from COMPLEMENTOPRODUTO and PRODGESCAD through
 * optional joins on CODPRO. Stock, images and sales areas are child collections keyed on the
 * product's CODPRO, while availability, supplier, class and tint system load lazily by separate
 * selects.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Comum;
    using GalraRo.Dominio.Entidades;

    public class ProdutoMap : ClassMap<Produto>
    {
        public ProdutoMap()
        {
            Table("PRODUTOCAD");

            Id(m => m.Codigo).Column("CODPRO").GeneratedBy.Assigned();

            // No column picks the subclass: the discriminator is the SQL formula given by
            // FenixConfig.Sistema's text, so the configured value, not the row, decides it.
            DiscriminateSubClassesOnColumn("")
                .Formula(string.Format("{0}", FenixConfig.Sistema));

            Map(m => m.Referencia, "CODINTERNO");
            Map(m => m.Descricao, "DESCR");
            Map(m => m.Unidade1, "UNID1");
            Map(m => m.Unidade2, "UNID2");
            Map(m => m.Preco, "PRECOVEN");
            Map(m => m.Modelo, "MODELO");
            Map(m => m.Status, "STATUS");
            Map(m => m.PrecoCompra, "PRECOCOMP");
            Map(m => m.FatorConversao, "FACONV");
            Map(m => m.ComissaoVenda, "COMISVENDA");

            // Computed on load and never written: 1 when IMAGEMPRODUTO has any row with this
            // product's CODPRO, otherwise 0.
            Map(m => m.ExisteImagem).Formula("(select case when count(*) > 0 then 1 else 0 end from IMAGEMPRODUTO i where i.CODPRO = CODPRO)");

            // A code with no matching row loads as null instead of raising an error; Fornecedor
            // and Classe behave the same.
            References(m => m.Disponibilidade)
                .NotFound.Ignore()
                .Fetch.Select().LazyLoad()
                .Column("DISPONIBILIDADE");

            References(m => m.Fornecedor)
                .NotFound.Ignore()
                .Fetch.Select().LazyLoad()
                .Column("CODFOR");

            References(m => m.Classe)
                .NotFound.Ignore()
                .Fetch.Select().LazyLoad()
                .Column("CLASPROD");

            // Removing an entry from this or the next two collections deletes its row.
            HasMany(m => m.Estoques).KeyColumn("CODPRO")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            HasMany(m => m.Imagens).KeyColumn("CODPRO")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            HasMany(m => m.AreasVenda).KeyColumn("CODPRO")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            // Read with an outer join, so a missing complement row leaves these properties null;
            // the row is written only when one of them has a value.
            Join("COMPLEMENTOPRODUTO", j =>
               {
                    j.Fetch.Join().Optional();
                    j.KeyColumn("CODPRO");

                    j.Map(m => m.CodigoFabricante, "CODPROFABRICANTE");
                    j.Map(m => m.TaxaFinanceiraEspecial, "TAXAFINANCEIRAESPECIAL");
                    j.Map(m => m.QuantidadeMinimaVenda, "VENDAMINIMA");
                    j.Map(m => m.TipoComponente, "TIPOCOMPONENTE");
                    j.Map(m => m.DescricaoLonga, "DESCRICAOLONGA");
                    j.References(m => m.SistemaTintometrico).LazyLoad().Fetch.Select().Column("SISTEMATINTOMETRICO");
               });

            Join("PRODGESCAD", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("CODPRO");

                // The ten text columns are joined in order with nulls counted as empty, so texto01
                // 'ab', texto02 null and texto03 'cd' give 'abcd'.
                j.Map(m => m.TextoTecnico).Formula("(coalesce(texto01, '') + coalesce(texto02, '') + coalesce(texto03, '') + coalesce(texto04, '') + coalesce(texto05, '') + coalesce(texto06, '') + coalesce(texto07, '') + coalesce(texto08, '') + coalesce(texto09, '') + coalesce(texto10, ''))");
            });
        }
    }
}
