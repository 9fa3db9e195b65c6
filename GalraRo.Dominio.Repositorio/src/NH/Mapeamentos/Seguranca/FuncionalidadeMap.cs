/*
 * Maps Funcionalidade into schema web.
 */
using GalraRo.Dominio.Entidades.Seguranca;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos.Seguranca
{
    public class FuncionalidadeMap : FluentNHibernate.Mapping.ClassMap<Funcionalidade>
    {
        public FuncionalidadeMap()
        {
            this.Schema("web");
            this.Id(x => x.Codigo);
            this.Map(x => x.Descricao);
            this.Map(x => x.Sigla);
            this.References(x => x.Modulo, "CodigoModulo").LazyLoad().Fetch.Select();
            // Acoes use CodigoFuncionalidade, the column AcaoMap maps for Funcionalidade; this
            // side is not inverse, so it also sets that key, and removed actions are deleted.
            this.HasMany(x => x.Acoes).KeyColumn("CodigoFuncionalidade").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
