/*
 * Maps TPOINTEGRACAO rows, each an OID with a NOMEINTERNO name, which TipoOperacaoInterferencia
 * references through RTPOINTEGRACAO.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.TpO
{
    public class TipoOperacaoIntegracaoMap : ClassMap<TipoOperacaoIntegracao>
    {
        public TipoOperacaoIntegracaoMap()
        {
            Table("TPOINTEGRACAO");

            Id(m => m.Oid, "OID");

            Map(m => m.NomeInterno, "NOMEINTERNO");
        }
    }
}
