using FluentNHibernate.Mapping;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using FluentNHibernate.Automapping;

namespace GalraRo.Orcamento.Dominio.Repositorio.NH.Mapeamentos
{
    /// <summary>
    /// Maps search history to web.HistoricoPesquisa, one column per property.
    /// </summary>
    public class HistoricoPesquisaMap : ClassMap<HistoricoPesquisa>
    {
        public HistoricoPesquisaMap()
        {
            Table("web.HistoricoPesquisa");
            // GalraRo.Dominio.Repositorio maps GalraRo.Dominio.Entidades.HistoricoPesquisa to the same table: without this the
            // session factory that loads both assemblies stops on the duplicate name.
            HibernateMapping.Not.AutoImport();

            Id(m => m.Id);
            Map(m => m.TipoPesquisa);
            Map(m => m.Usuario);
            // Holds the raw JSON filter compared verbatim when detecting duplicates.
            Map(m => m.Filtro);
            Map(m => m.Data);
            Map(m => m.Selecionado);
        }
    }
}
