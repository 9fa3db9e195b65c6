/*
 * Reads the authorized client of a budget through an InvokeContext that is opened on that budget
 * and disposed when each method returns. Listar filters the client list by name only, while Obter
 * builds a single entry from the name and observation.
 */
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using System.Collections.Generic;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;


namespace GalraRo.Venda.Repositorios.Orcamento
{
	public class AutorizadoRepository : RepositoryBase, IAutorizadoRepository
	{
		private const string ClienteAutorizadoClasse = "ClienteAutorizado";

		#region Métodos Públicos

		public PageMessage<Autorizado> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarAutorizadosContract filtros)
		{
			using (var invoke = new InvokeContext(orcamento))
				return invoke.List<Autorizado>(
					(o, c) => o.oClienteAutorizado.ObterLista(filtros.Nome));
		}

		public Autorizado Obter(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
		{
			using (var invoke = new InvokeContext(orcamento))
			{
				string cliente = invoke.Call(i => i.oClienteAutorizado.ObterNome(), i => i.oClienteAutorizado);
				// A null or empty name means there is no authorized client, so null is returned
				// and the observation is never read.
				if (string.IsNullOrEmpty(cliente))
					return null;

				return new Autorizado
				{
					Nome = cliente,
					Observacao = invoke.Read(i => i.oClienteAutorizado.ObterObservacao(), i => i.oClienteAutorizado)
				};
			}
		}

		#endregion
	}
}
