/*
 * Maps search history entries to the web schema's HistoricoPesquisa table; Id uses the default
 * generator and each column takes its property's name.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

public class HistoricoPesquisaMap : ClassMap<HistoricoPesquisa>
{
    public HistoricoPesquisaMap()
    {
        Table("web.HistoricoPesquisa");

        Id(m => m.Id);

        Map(m => m.TipoPesquisa);
        Map(m => m.Usuario);
        Map(m => m.Filtro);
        Map(m => m.Data);
        Map(m => m.Selecionado);
    }
}

}
