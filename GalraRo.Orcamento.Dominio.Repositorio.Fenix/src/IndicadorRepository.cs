/*
 * Reads indicators from Fenix. Listar pages through a budget's indicators. Obter has no budget, so
 * it opens a context on a fixed class, loads the whole list and picks one indicator by code in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Enum;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
	public partial class IndicadorRepository: RepositoryBase, IIndicadorRepository
	{
		private const string IndicadorClasse = "OrcamentoVenda";

		public PageMessage<Indicador> Listar(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, FiltrosIndicadorContract filtros)
		{
			using (var context = new InvokeContext(orcamento, true))
			{
				// The flag is inverted, so asking for related indicators only sends false.
				Func<dynamic, FenixContext, String> dynQueryFixas = (o, c) => o.oIndicador.ObterLista(!filtros.SomenteIndicadoresRelacionadosPesquisa, filtros.Nome);
				return context.List<Indicador>(dynQueryFixas, filtros.TamanhoPagina, filtros.NumeroPagina, true);
			}
		}

		public Indicador Obter(int codigoIndicador)
		{
			using (var context = new InvokeContext(FenixSession.GetCurrent(), IndicadorClasse, false))
			{
				// Same query as Listar with the flag off and no name filter.
				Func<dynamic, FenixContext, String> dynQueryFixas = (o, c) => o.oIndicador.ObterLista(true, null);
				var lista = context.List<Indicador>(dynQueryFixas, 0, 0, true);
				// Null when the list or its entities are missing or empty; otherwise the first
				// entry with that code, or default if none matches.
				return (lista != null && lista.Entities != null && lista.Entities.Any()) ? lista.Entities.FirstOrDefault(e => e.Codigo == codigoIndicador) : null;
			}
		}
	}
}
