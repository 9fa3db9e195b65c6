/*
 * Fetches the delivery routes of a budget through an InvokeContext and returns them as a plain
 * list instead of a page.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Transporte;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;


namespace GalraRo.Venda.Repositorios.Orcamento
{
	public class EntregaRepository : RepositoryBase, IEntregaRepository
	{
		#region Métodos Públicos
		
		public IList<RoteiroEntrega> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
		{
			using (var invoke = new InvokeContext(orcamento))
			{
				PageMessage<RoteiroEntrega> page = invoke.List<RoteiroEntrega>(
					(o, c) => o.oEndereco.ObterListaRoteiroEntrega());

				// Returns null rather than an empty list when either the page or its entities are
				// null.
				return page?.Entities?.ToList();
			}
		}
		
		#endregion
	}
}
