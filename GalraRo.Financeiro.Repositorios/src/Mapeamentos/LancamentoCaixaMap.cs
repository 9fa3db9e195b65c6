/*
 * Maps LancamentoCaixa to the LANCHECCXA table. This table uses its own column naming, with
 * IDLANCHEC as the key, and it links branch, order and document type as lazy references.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda;

namespace GalraRo.Financeiro.Repositorios.Mapeamentos
{
    public class LancamentoCaixaMap : ClassMap<LancamentoCaixa>
    {
        public LancamentoCaixaMap()
        {
            Table("LANCHECCXA");
            // The key column here is IDLANCHEC rather than the OID used by the other mappings.
            Id(m => m.Codigo).Column("IDLANCHEC");
            Map(m => m.Valor).Column("VALLANC");
            Map(m => m.DataPagamento).Column("DATALANC");
            // PropertyRef makes FILIAL match the Filial's Codigo property instead of the Filial's
            // identifier column.
            References(m => m.Filial).LazyLoad().Column("FILIAL").Fetch.Select().PropertyRef("Codigo");
            References(m => m.Pedido).LazyLoad().Column("NUMPED").Fetch.Select();
            References(m => m.TipoDocumento).LazyLoad().Column("DOCUMEN").Fetch.Select();

        }
    }
}
