/*
 * Lists Transportadora entries for an Orcamento through an InvokeContext built from it, reading
 * from oTransportadora in Listar and from oTransportadoraRedespacho in ListarRedespacho.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
	public class TransportadoraOrcamentoRepository : RepositoryBase, ITransportadoraOrcamentoRepository
	{
		public IList<Transportadora> Listar(Entidades.Orcamento.Orcamento orcamento)
		{
			using (var invokeContext = new InvokeContext(orcamento))
			{
				var list = invokeContext.List<Transportadora>((o, c) => o.oTransportadora.BuscarLista(), 0, 0, true);
				// Both null-conditionals make a null result or null Entities return null instead
				// of throwing.
				return list?.Entities?.ToList();
			}
		}

		public IList<Transportadora> ListarRedespacho(Entidades.Orcamento.Orcamento orcamento)
		{
			using (var invokeContext = new InvokeContext(orcamento))
			{
				var list = invokeContext.List<Transportadora>((o, c) => o.oTransportadoraRedespacho.BuscarLista(), 0, 0, true);
				return list?.Entities?.ToList();
			}
		}
	}
}
