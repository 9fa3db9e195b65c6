/*
 * Maps order history entries to the HistoricoPedido table, keyed by column OID, with date,
 * conference status, text and sale status columns. Filial, Pedido, Usuario and Vendedor are
 * many-to-one references, each loaded lazily by its own select.
 */
using System.Linq;
using GalraRo.Entidades.Venda;
using FluentNHibernate.Mapping;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Seguranca;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
	public class HistoricoPedidoMap : ClassMap<HistoricoPedido>
	{
		public HistoricoPedidoMap()
		{
			this.Table("HistoricoPedido");
			this.Id(m => m.Codigo, "OID");
			this.Map(m => m.Data, "DATA");
			this.Map(m => m.SituacaoConferencia, "SITCONF");
			this.Map(m => m.Historico, "HISTORICO");
			// Sale status is read and written through the TypeUserType custom type rather than a
			// plain column mapping.
			this.Map(m => m.SituacaoVenda, "SITVEN")
				.CustomType<TypeUserType<SituacaoVenda>>();
			this.References(m => m.Filial, "FILIAL")
			   .LazyLoad()
			   .Fetch.Select();	
			this.References(m => m.Pedido, "NUMPED")
			   .LazyLoad()
			   .Fetch.Select();
			this.References(m => m.Usuario, "USUARIO")
			   .LazyLoad()
			   .Fetch.Select();
            this.References(m => m.Vendedor, "CODVEND")
                .LazyLoad()
                .Fetch.Select();
		}
	}
}
