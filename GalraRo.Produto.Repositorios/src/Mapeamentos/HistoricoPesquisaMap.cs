/*
 * Maps HistoricoPesquisa to web.HistoricoPesquisa; no column names are given, so Id and the five
 * properties take their columns from the mapping conventions in effect.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
	public class HistoricoPesquisaMap : ClassMap<HistoricoPesquisa>
	{
		#region Construtors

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

		#endregion
	}
}
