/*
 * Lists freight entries by load for a budget through an InvokeContext that is disposed on return.
 */
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using System.Collections.Generic;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;


namespace GalraRo.Venda.Repositorios.Orcamento
{
	public class FreteRepository : RepositoryBase, IFreteRepository
	{
		#region Métodos Públicos

		public PageMessage<Frete> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarFretesContract filtros)
		{
			using (var invoke = new InvokeContext(orcamento))
			{
				// Only the page size and page number are taken from the filters and passed on as
				// the paging values.
				return invoke.List<Frete>(
					(o, c) => o.oFrete.ObterListaFretePorCarga(),
					tamanhoPagina: filtros.TamanhoPagina,
					pagina: filtros.NumeroPagina);
			}
		}

		#endregion
	}
}
