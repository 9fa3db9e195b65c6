/*
 * Maps Acao into schema web, with table and columns named after the entity and its properties, and
 * links Funcionalidade through CodigoFuncionalidade.
 */
using GalraRo.Dominio.Entidades.Seguranca;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos.Seguranca
{
    public class AcaoMap : FluentNHibernate.Mapping.ClassMap<Acao>
    {
        public AcaoMap()
        {
            this.Schema("web");
            this.Id(x => x.Codigo);
            this.Map(x => x.Descricao);
            this.Map(x => x.Sigla);
            this.References(x => x.Funcionalidade, "CodigoFuncionalidade");
        }
    }
}
