/*
 * Maps Aditivo onto table ADITIVO, with key OID plus one text, one long-text and one numeric value
 * column.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class AditivoMap : FluentNHibernate.Mapping.ClassMap<Aditivo>
    {
        public AditivoMap()
        {
            this.Table("ADITIVO");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.ValorTexto, "SVALOR");
            this.Map(m => m.ValorTextoLongo, "LSVALOR");
            this.Map(m => m.ValorNumerico, "NVALOR");

            // Item and DadoAdicional load lazily, each by its own select when first touched.
            this.References(m => m.Item, "RITEM").LazyLoad().Fetch.Select();
            this.References(m => m.DadoAdicional, "RDEFINICAO").LazyLoad().Fetch.Select();
        }
    }
}
