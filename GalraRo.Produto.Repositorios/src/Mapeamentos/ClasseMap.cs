/*
 * Maps the Classe entity to table CLASSIFCAD with Fluent NHibernate, keyed by CLASPROD.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;
namespace GalraRo.Produto.Repositorios.Mapeamentos
{
	public class ClasseMap : ClassMap<Classe>
	{
		public ClasseMap()
		{
			Table("CLASSIFCAD");
			// Enables the read-write second-level cache strategy for Classe entities.
			Cache.ReadWrite();
			Id(m => m.Codigo, "CLASPROD");
			Map(m => m.Descricao, "DESCR");
			Map(m => m.Analitico, "ANAL");
			Map(m => m.SaiNaLista, "SAINALISTA");
			Map(m => m.Ativa, "ATIVA");
			Map(m => m.Similaridade, "SIMILARIDADE");
			Map(m => m.PagaComissaoIndicadorOferta, "PAGACOMISSAOINDOFERTA");
			Map(m => m.DescricaoDetalhada, "DESCRDETALHADA");
		}
	}
}
