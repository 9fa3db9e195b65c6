/*
 * Maps report templates to web.TemplateRelatorio and owns their action links.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum.Relatorio;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.Relatorio
{
    public class TemplateMap : ClassMap<Template>
    {
        public TemplateMap()
        {
            Schema("web");
            Table("TemplateRelatorio");
            Id(m => m.Codigo).GeneratedBy.Identity();
            Map(m => m.Descricao).Not.Nullable();
            Map(m => m.Ativo).Not.Nullable();
            // Inverse, so the links write CodigoTemplate themselves; links removed from Acoes, or
            // belonging to a deleted template, are deleted.
            HasMany(m => m.Acoes).KeyColumn("CodigoTemplate").Fetch.Select().LazyLoad().Inverse().Cascade.AllDeleteOrphan();
        }
    }
}
