/*
 * Maps Modulo and its ordered Funcionalidade collection in the web schema. ModuloRepository lists
 * modules from this mapping.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class ModuloMap : ClassMap<Modulo>
    {
        public ModuloMap()
        {
            Schema("web");
            Id(x => x.Codigo);
            Map(x => x.Nome);
            Map(x => x.NomeApresentacao);
            Map(x => x.Descricao);
            
            // Inverse makes Funcionalidade.Modulo own CodigoModulo. Orphaned or parent-deleted
            // Funcionalidade rows are deleted, which cascades on to their Acao rows.
            HasMany(x => x.Funcionalidades).KeyColumn("CodigoModulo").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan()
                .Inverse().OrderBy("Descricao");
        }
    }
}
