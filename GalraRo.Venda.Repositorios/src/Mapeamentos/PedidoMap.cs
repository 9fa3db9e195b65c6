/*
 * Maps sale orders to PEDICLICAD, keyed by NUMPED. It covers their items, lazy references and an
 * optional PEDICLICOMPLEMENTO row that is read in the same query.
 */
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Venda;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
	public class PedidoMap : ClassMap<Pedido>
	{
		public PedidoMap()
		{
			Table("PEDICLICAD");
			Id(m=>m.Numero, "NUMPED");
			
			Map(m=>m.DataCriacao, "DTPEDIDO");
			Map(m=> m.DataValidade, "DTVALIDADE");
			Map(m=>m.Valor, "VALPED");
			Map(m=>m.SituacaoConferencia, "SitConf");
			Map(m => m.Situacao, "SITVEN").CustomType<TypeUserType<SituacaoVenda>>();

			References(m => m.Cliente, "CODCLIE").LazyLoad().Fetch.Select();
			References(m => m.Vendedor, "CODVEND").LazyLoad().Fetch.Select();
			References(m => m.Filial, "FILIAL").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();
			// Shares NUMPED with the identifier and finds the Venda whose Pedido property holds
			// that number. It is read-only, so only the key writes the column.
			References(m => m.Venda, "NUMPED").PropertyRef(m=>m.Pedido).Not.Insert().Not.Update().LazyLoad().Fetch.Select();
			// TPO is matched against the target's HierarquiaNumero property, not its key.
			References(m => m.TipoOperacao, "TPO").PropertyRef(m => m.HierarquiaNumero).LazyLoad().Fetch.Select();

			// Items are linked through NUMPED, the same column ItemPedidoMap uses for its Pedido
			// reference. They are saved, deleted and orphan-removed with the order.
			HasMany(m => m.Itens).KeyColumn("NUMPED").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

			Join("PEDICLICOMPLEMENTO", j =>
			                           	{
			                           		// An order without a complement row still loads, with
			                           		// NumeroLista and NumeroPedidoGerado left null.
			                           		j.Fetch.Join().Optional();
			                           		j.KeyColumn("NUMPED");

			                           		j.Map(m => m.NumeroLista, "NUMEROLISTA").Nullable();
			                           		j.Map(m => m.NumeroPedidoGerado, "NUMPEDGERADO").Nullable();
			                           		});

			
		}
	}
	
}
