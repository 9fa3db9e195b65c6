namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
	using System;
	using GalraRo.Data.Pagging;
	using GalraRo.Integracao.Fenix;
	using GalraRo.Orcamento.Dominio.Repositorios;
	using GalraRo.Orcamento.Comum.Pesquisa;
	using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
	using GalraRo.Orcamento.Dominio.Entidades.Clientes;
	using System.Collections.Generic;
	using System.Linq;

	using System.Runtime.Serialization;
	

	/// <summary>
	///		Business object para a tabela de clientes.
	///	</summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ClienteRepository : RepositoryBase, IClienteRepository
	{
		public IList<Segmento> ListarSegmentos()
		{
			using (InvokeContext chamada = new InvokeContext(FenixSession.GetCurrent(), SegmentoClasse))
			{
				return chamada.List<Segmento>((o, c) => o.BuscarLista(), SegmentoClasse)?.Entities?.ToList();
			}
		}

		/// <summary>
		/// O mesmo que ObterCliente: este repositório lê o cliente do Fenix.
		/// </summary>
		public Entidades.Clientes.Cliente Obter(int codigo)
		{
			return ObterCliente(codigo);
		}

		/// <summary>
		/// Orçamentos em aberto do cliente na filial e no período informados (de GalraRo.Venda.Repositorios ClienteOrcamentoRepository).
		/// </summary>
		public PageMessage<OrcamentoAberto> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa)
		{
			using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), OrcamentoAbertoClasse, false))
			{
				return context.List<OrcamentoAberto>((o, c) =>
				{
					o.cFiltroFilial = pesquisa.CodigoFilial;
					o.dFiltroDataInicial = pesquisa.DataInicial;
					o.dFiltroDataFinal = pesquisa.DataFinal;
					o.nFIltroIdCliente = pesquisa.Codigo;
					o.lRevenda = pesquisa.Revenda;
					return o.Consultar();
				}, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
			}
		}

		/// <summary>
		/// Cliente do orçamento; null quando o orçamento não tem cliente (de GalraRo.Venda.Repositorios ClienteOrcamentoRepository).
		/// </summary>
		public Entidades.Clientes.Cliente Obter(Entidades.Orcamento.Orcamento orcamento)
		{
			using (InvokeContext context = new InvokeContext(orcamento))
			{
				Entidades.Clientes.Cliente cliente = context.Execute<Entidades.Clientes.Cliente>((o, c) => o.ObterCliente(), true, true);
				if (cliente == null) return null;

				cliente.DynamicInstance = context.Read(i => i.oCliente);
				return cliente;
			}
		}
	}
}
