/*
 * Maps search history entries to the web.HistoricoPesquisa table; no column names are given, so
 * each property maps by its own name.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
	public class HistoricoPesquisaMap : ClassMap<HistoricoPesquisa>
	{
		public HistoricoPesquisaMap()
		{
			this.Table("web.HistoricoPesquisa");
			this.Id(m => m.Id);
			this.Map (m => m.TipoPesquisa);
			this.Map (m => m.Usuario);
			this.Map (m => m.Filtro);
			this.Map (m => m.Data);
			this.Map (m => m.Selecionado);
		}
	}
}
