/*
 * Maps TPOINTERFERENCIA rows, each holding a VALOR for one operation type and one integration.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.TpO
{
    public class TipoOperacaoInterferenciaMap : ClassMap<TipoOperacaoInterferencia>
    {
        public TipoOperacaoInterferenciaMap()
        {
            Table("TPOINTERFERENCIA");

            Id(m => m.Oid, "OID");

            Map(m => m.Valor, "VALOR");

            // Both references load lazily, through a separate select on first access.
            References(m => m.TipoOperacao, "RTPO").LazyLoad().Fetch.Select();
            References(m => m.Integracao, "RTPOINTEGRACAO").LazyLoad().Fetch.Select();
        }
    }
}
