/*
 * Maps each shipping volume of an outgoing invoice to CARVOLUFAT, keyed by ITEM, with quantity and
 * weights. NUMORD links back to the invoice and is the same column NotaFiscalSaidaMap uses as the
 * key of Volumes.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos.NotaFiscal.Saida
{
    public class VolumeNotaFiscalSaidaMap: ClassMap<VolumeNotaFiscalSaida>
    {
        public VolumeNotaFiscalSaidaMap()
        {
            this.Table("CARVOLUFAT");
            this.Id(m => m.Codigo, "ITEM");
            this.Map(m => m.Quantidade, "QUANTID");
            this.Map(m => m.PesoBruto, "PESOBRUTO");
            this.Map(m => m.PesoLiquido, "PESOLIQU");

            this.References(m => m.NotaFiscal, "NUMORD").LazyLoad().Fetch.Select();
        }
    }
}
