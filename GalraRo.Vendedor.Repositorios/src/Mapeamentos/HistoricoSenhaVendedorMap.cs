/*
 * Maps password-change history records to the CONTROLESENHAVENDEDOR table, each keyed by a
 * database-generated identity.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Vendedor;

namespace GalraRo.Vendedor.Repositorios.Mapeamentos
{
    public class HistoricoSenhaVendedorMap : ClassMap<HistoricoSenhaVendedor>
    {
        public HistoricoSenhaVendedorMap()
        {
            Table("CONTROLESENHAVENDEDOR");


            Id(m => m.Id, "Id").GeneratedBy.Identity();
            Map(m => m.SenhaVendedor, "SENHAVEN");
            Map(m => m.DataTroca, "DATATROCA");

            // CODVEND is also the key column of the vendor mapping's HistoricoSenha collection.
            References(m => m.Vendedor, "CODVEND")
                .LazyLoad().Fetch.Select();
        }
    }
}
