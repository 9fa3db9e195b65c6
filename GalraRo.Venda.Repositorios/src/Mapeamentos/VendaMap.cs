/*
 * Maps the sale entity to table VENDASSCAD with Fluent NHibernate: an application-assigned key,
 * two plain columns, a lazy order reference, and two lazily loaded child collections whose saves
 * and deletes follow the sale.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Venda;
using System.Data;
using System.Linq;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class VendaMap : ClassMap<Entidades.Venda.Venda>
    {
        public VendaMap()
        {

            Table("VENDASSCAD");

            // Assigned means Codigo must be set before saving, since NHibernate generates no
            // value.
            Id(m => m.Codigo, "NUMORD")
              .GeneratedBy
              .Assigned();

            Map(m => m.CodigoDocumentoOrigem, "OIDDOCDEORIGEM");
            Map(m => m.Data, "DTVEN");


            References(m => m.Pedido, "NUMPED")
                .LazyLoad()
                .Fetch.Select();

            // Rows join on RDOCDEORIGEM against CodigoDocumentoOrigem instead of the key, skip
            // rows with OID 7, and are deleted when removed from the collection.
            HasMany(m => m.ContasReceber)
                .KeyColumn("RDOCDEORIGEM")
                .PropertyRef("CodigoDocumentoOrigem")
                .Where("OID <> 7")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            HasMany(m => m.LancamentosCaixa)
                .KeyColumn("NUMORD")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
                
        }
    }
}
