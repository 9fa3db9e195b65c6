/*
 * Maps Funcionalidade with its owning Modulo and the Acao rows that hang off it, all in the web
 * schema.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class FuncionalidadeMap : ClassMap<Funcionalidade>
    {
        public FuncionalidadeMap()
        {
            Schema("web");
            Id(x => x.Codigo);
            Map(x => x.Descricao);
            Map(x => x.Sigla);
            
            References(x => x.Modulo).Column("CodigoModulo").LazyLoad().Fetch.Select();
            // The collection is not Inverse, so NHibernate writes CodigoFuncionalidade from this
            // side. Removing an Acao from the list deletes its row. Lazy loads come back ordered
            // by Descricao.
            HasMany(x => x.Acoes).KeyColumn("CodigoFuncionalidade").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan()
                .OrderBy("Descricao");
        }
    }
}
