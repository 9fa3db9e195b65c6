/*
 * Maps sale order items to ITEMCLICAD, plus optional extra columns from ITEMCLICOMPLEMENTO.
 * References and collections are lazy and loaded by separate selects. The complement is the
 * exception and is read in the same query. Each item belongs to its order through NUMPED, which is
 * also the key column of PedidoMap's Itens collection.
 */
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Venda;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
	public class ItemPedidoMap : ClassMap<ItemPedido>
	{
		public ItemPedidoMap()
		{
			Table("ITEMCLICAD");

			// The application sets the item key before saving; NHibernate does not generate it.
			Id(m => m.Codigo, "ITEM").GeneratedBy.Assigned();

			Map(m => m.Quantidade, "QUANT");
			Map(m => m.QuantidadeEntregue, "QUANTENT");
			// This SQL expression is computed on every read and never written. For QUANT 10 and
			// QUANTENT 4 it yields 6.
			Map(m => m.QuantidadeRestanteEntrega).Formula("QUANT - QUANTENT");
			Map(m => m.Preco, "PRECO");
			Map(m => m.SituacaoFaturamento, "SITFAT").CustomType<TypeUserType<SituacaoDeFaturamento>>();
			Map(m => m.PendenteEstoque, "LIBQUANT");
			Map(m => m.TipoEntrega, "TIPOENTR").CustomType<TypeUserType<TipoEntrega>>();
			Map(m => m.Unidade, "UNID");
			Map(m => m.Carga, "NUMCARGA");
			Map(m => m.DataPrevisaoEntrega, "DTPREVENT");
			Map(m => m.Reserva, "RESERVA");

			Map(m => m.TipoFaturamento, "FATURAMENTODIRETO").CustomType<GalraRo.Orcamento.Comum.Enum.TiposFaturamentoItemOrcamento>();

			References(m => m.Pedido, "NUMPED").LazyLoad().Fetch.Select();
			References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
			// Filial, FilialRetirada and FilialTransferencia match the target's Codigo property
			// rather than its key.
			References(m => m.Filial, "FILIAL").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();

			References(m => m.Vendedor, "CodVend").LazyLoad().Fetch.Select();
			References(m => m.FilialRetirada, "FILIALRETIRADA").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();
			References(m => m.FilialTransferencia, "FILIALTRANSFERENCIA").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();

			// A NumOrdRet or NumOrdTransf value with no matching row loads as null instead of
			// raising an error when the reference is resolved.
			References(m => m.NotaFiscalRetirada, "NumOrdRet").LazyLoad().NotFound.Ignore().Fetch.Select();
			References(m => m.NotaFiscalTransferencia, "NumOrdTransf").LazyLoad().NotFound.Ignore().Fetch.Select();
			References(m => m.NotaFiscalFaturamento, "NumOrdFat").LazyLoad().Fetch.Select();

			// Lot rows follow the item. Saving or deleting the item cascades to them, and a row
			// removed from either collection is deleted.
			HasMany(m => m.ReservaLote).KeyColumn("RITEM").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
			HasMany(m => m.SaidaLote).KeyColumn("ITEMPEDIDO").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

			Join("ITEMCLICOMPLEMENTO", j =>
			                           	{
			                           		// Optional makes this an outer join. Items without an
			                           		// ITEMCLICOMPLEMENTO row still load, with these
			                           		// properties left null.
			                           		j.Fetch.Join().Optional();
			                           		j.KeyColumn("RITEM");

			                           		j.Map(m => m.CodigoCor, "CODCOR").Nullable();
			                           		j.Map(m => m.Encomenda, "ENCOMENDA");
			                           		j.Map(m => m.CodigoTinta, "IDTINTA").Nullable();
			                           		j.Map(m => m.DataCancelamento, "DATACANCELAMENTO").Nullable();
			                           		j.Map(m => m.ItemOferta, "ITEMOFERTA").Nullable();

			                           	});
		}
	}
}
