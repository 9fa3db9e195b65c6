/*
 * Maps Acao to the web schema, keyed by Codigo.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    public class AcaoMap : ClassMap<Acao>
    {
        public AcaoMap()
        {
            Schema("web");
            Id(x => x.Codigo);
            Map(x => x.Descricao);
            Map(x => x.Sigla);
            // An action is tied to a Funcionalidade through CodigoFuncionalidade.
            // AcaoRepository.Listar() relies on that column being nullable.
            References(x => x.Funcionalidade).Column("CodigoFuncionalidade");
        }
    }
}
