/*
 * Maps competitors onto CONCORRENTE_V with OID as identifier, plus name and the classification
 * flag that ListarConcorrentes compares with the parameter.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;

namespace GalraRo.Empresa.Repositorios.Mapeamentos
{
    public class ConcorrenteMap : ClassMap<Concorrente>
    {
        public ConcorrenteMap()
        {
            Table("CONCORRENTE_V");
            Id(m => m.Codigo).Column("OID");
            Map(m => m.Nome).Column("NOME");
            Map(m => m.UtilizarConcorrentePorClassificacao).Column("UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO");
        }
    }
}
