/*
 * Maps Modulo into schema web with name, display name and description.
 */
using GalraRo.Dominio.Entidades.Seguranca;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos.Seguranca
{
    public class ModuloMap : FluentNHibernate.Mapping.ClassMap<Modulo>
    {
        public ModuloMap()
        {
            this.Schema("web");
            this.Id(x => x.Codigo);
            this.Map(x => x.Nome);
            this.Map(x => x.NomeApresentacao);
            this.Map(x => x.Descricao);

            // Inverse leaves CodigoModulo to each Funcionalidade's own Modulo reference, while
            // cascades still save and delete children, orphans included.
            this.HasMany(x => x.Funcionalidades).KeyColumn("CodigoModulo").LazyLoad().Fetch.Select().Inverse().Cascade.AllDeleteOrphan();
        }
    }
}
