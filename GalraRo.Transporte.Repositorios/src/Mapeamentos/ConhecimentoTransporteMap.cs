/*
 * Maps transport bills to the ConhecimentoTransporte table, keyed by bill number, with lazily
 * loaded references to branch, bill item and carrier.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Transporte;

namespace GalraRo.Transporte.Repositorios.Mapeamentos
{
    public class ConhecimentoTransporteMap : ClassMap<ConhecimentoTransporte>
    {
        public ConhecimentoTransporteMap()
        {
            Table("ConhecimentoTransporte");
            Id(m => m.Codigo, "NUMEROCONHECIMENTO");

            Map(m => m.DataCadastro, "DATACADASTRO");
            Map(m => m.Observacao, "observacao");
            References(m => m.Filial, "FILIALCADASTRO").PropertyRef("Codigo").LazyLoad().Fetch.Select();
            // NUMEROCONHECIMENTO is already the Id column, so this link is read-only to avoid
            // writing the same column twice; it matches the item's NumeroConhecimento property
            // instead of its key.
            References(m => m.ItemConhecimentoTransporte, "NUMEROCONHECIMENTO").PropertyRef("NumeroConhecimento").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            References(m => m.Transportadora, "TRANSPORTADORA").LazyLoad().Fetch.Select();
        }
    }
}
