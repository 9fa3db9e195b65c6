/*
 * Maps DadoAdicional onto table DADOADICIONAL by OID with one VALOR column, and its Tipo is a lazy
 * many-to-one through RTIPO, fetched by a separate select.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class DadoAdicionalMap : FluentNHibernate.Mapping.ClassMap<DadoAdicional>
    {
        public DadoAdicionalMap()
        {
            this.Table("DADOADICIONAL");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Valor, "VALOR");

            this.References(m => m.Tipo, "RTIPO").LazyLoad().Fetch.Select();
        }
    }
}
