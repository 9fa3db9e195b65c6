/*
 * Maps Pedido onto table PEDICLICAD.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class PedidoMap : FluentNHibernate.Mapping.ClassMap<Pedido>
    {
        public PedidoMap()
        {
            this.Table("PEDICLICAD");

            this.Id(m => m.Numero);
            this.Map(m => m.DataCriacao, "DTPEDIDO");
            this.Map(m => m.DataValidade, "DTVALIDADE");
            // NotFound.Ignore yields null, not an error, when the code matches no row.
            this.References(m => m.Cliente, "CODCLIE").NotFound.Ignore().LazyLoad().Fetch.Select();
            this.References(m => m.Vendedor, "CODVEND").NotFound.Ignore().LazyLoad().Fetch.Select();

            // Matches FILIAL against Filial's Codigo property, not its identifier.
            this.References(m => m.Filial, "FILIAL")
                .PropertyRef(m => m.Codigo).NotFound.Ignore().LazyLoad().Fetch.Select();

            // An optional outer join to PEDICLICOMPLEMENTO on NUMPED means orders with no
            // complement row still load.
            this.Join("PEDICLICOMPLEMENTO", j => { j.Fetch.Join().Optional(); j.KeyColumn("NUMPED"); });
        }
    }
}
