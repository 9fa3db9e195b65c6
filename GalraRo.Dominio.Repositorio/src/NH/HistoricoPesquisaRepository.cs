/*
 * Stores a user's product searches as JSON filter strings and returns them for reuse.
 * GravarPesquisa saves a search and refreshes an identical one instead of adding another.
 * AtualizaPesquisaProduto toggles the favorite mark, capped at 10 per user and search type.
 * ConsultarPesquisaProduto lists favorites first, then recent searches, up to 20, each with a
 * readable summary.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using GalraRo.Spring.Data.NHibernate;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Repositorio.NH
{
	public class HistoricoPesquisaRepository : RepositoryBase<HistoricoPesquisa>, IHistoricoPesquisaRepository
	{
		public void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro)
		{
			HistoricoPesquisa historicoPesquisa = new HistoricoPesquisa();

			// A nonzero id means the same user, type and exact filter text already exist, so that
			// record is reused rather than duplicated.
			int idFiltro = VerificaFiltroSalvo(oidUsuario, tipoPesquisa, filtro);
			if (idFiltro != 0)
			{
                historicoPesquisa.Load(idFiltro);
			}

			historicoPesquisa.Usuario = oidUsuario;
			historicoPesquisa.Filtro = filtro;
			historicoPesquisa.TipoPesquisa = tipoPesquisa;
			// Refreshing the date moves a repeated search to the top of the newest-first listing.
			historicoPesquisa.Data = System.DateTime.Now;
			this.SaveOrUpdate(historicoPesquisa);
		}

		public int VerificaFiltroSalvo(int oidUsuario, int tipoPesquisa, string filtro)
		{
			// The filter text is compared in memory after ToList using ordinal string equality, so
			// filters that differ only in spacing or property order count as different.
			HistoricoPesquisa historico = this.LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).ToList().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa && o.Filtro == filtro).FirstOrDefault();
			if (historico == null) { return 0; }
			return historico.Id;
		}

		public void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro)
		{
			// A non-positive id, or one whose Load leaves Id at 0, is ignored without error.
			if (idFiltro > 0)
			{
				HistoricoPesquisa pesquisa = new HistoricoPesquisa();

				Load(pesquisa, idFiltro);
				if (pesquisa.Id != 0)
				{
					// The limit is checked only when marking; unmarking is always allowed. With 10
					// favorites already marked, an 11th attempt throws.
					if (!pesquisa.Selecionado)
					{
						int qtdSelecionado = this.LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == true).Count();
						if (qtdSelecionado == 10)
							throw new DomainLayerException("Somente 10 filtros podem ser marcados como favorito.");
					}

					pesquisa.Selecionado = !pesquisa.Selecionado;

					this.SaveOrUpdate(pesquisa);
				}
			}
		}

		public List<HistoricoPesquisa> ConsultarPesquisaProduto(int oidUsuario, int tipoPesquisa)
		{
			// At most 10 favorites come first, newest first; the rest of the 20 slots go to
			// non-favorites, e.g. 7 favorites leave Take(13).
			List<HistoricoPesquisa> retorno = 
				this.LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == true).OrderByDescending(o => o.Data).Take(10).ToList();

			List<HistoricoPesquisa> consulta =
				this.LoadAll().Where(o => o.Usuario == oidUsuario && o.TipoPesquisa == tipoPesquisa).Where(o => o.Selecionado == false).OrderByDescending(o => o.Data).Take(20 - retorno.Count()).ToList();

			List<HistoricoPesquisa> retornoAll = new List<HistoricoPesquisa>();

			retornoAll.AddRange(retorno);
			retornoAll.AddRange(consulta);

			foreach (var item in retornoAll)
			{
				// Each stored filter is JSON of PesquisaProdutoContract; each set field appends a
				// " - Label: value" piece to FiltroFormatado.
				PesquisaProdutoContract pesquisa = JsonConvert.DeserializeObject<PesquisaProdutoContract>(item.Filtro);

				#region Formatar Campo Pesquisa
				if (pesquisa.Codigo != null) { item.FiltroFormatado += " - Código: " + pesquisa.Codigo; }
				if (pesquisa.Descricao != null) { item.FiltroFormatado += " - Descrição: " + pesquisa.Descricao; }
				if (pesquisa.Referencia != null) { item.FiltroFormatado += " - Referência: " + pesquisa.Referencia; }
				if (pesquisa.Classe != null) { item.FiltroFormatado += " - Classe: " + pesquisa.ClasseProduto; }
				if (pesquisa.Fornecedor != null) { item.FiltroFormatado += " - Fornecedor: " + pesquisa.NomeFornecedor; }
				if (pesquisa.CodigoFabricante != null) { item.FiltroFormatado += " - Código do Fabricante: " + pesquisa.CodigoFabricante; }
				// A value of "0" means no tint system was chosen; otherwise its description is
				// found by comparing codes as strings, and nothing is added when none matches.
				if (pesquisa.SistemaTintometrico != "0") { var descricaoSistema = DomainBase<Entidades.Produto, IProdutoRepository, IProdutoRules>.Repository.ConsultarSistemaTintometrico().Where(o => o.Codigo.ToString() == pesquisa.SistemaTintometrico).FirstOrDefault(); if (descricaoSistema != null) { item.FiltroFormatado += " - Sistema Tintométrico: " + descricaoSistema.Descricao; } }
				if (pesquisa.TextoTecnico != null) { item.FiltroFormatado += " - Texto técnico: " + pesquisa.TextoTecnico; }
				if (pesquisa.ModeloProduto != null) { item.FiltroFormatado += " - Modelo: " + pesquisa.ModeloProduto; }
				if (pesquisa.ProdutoEmTransito) { item.FiltroFormatado += " - Apenas produto em trânsito: Sim"; }
				// The checkbox value "on" becomes "1" only on the local deserialized object; the
				// stored Filtro text is unchanged.
				if (pesquisa.ProdutoFinal != null && pesquisa.ProdutoFinal == "on") { item.FiltroFormatado += " - Apenas produto final: Sim"; pesquisa.ProdutoFinal = "1"; }
				if (pesquisa.Disponibilidade != null)
				{
					// A single availability is shown by name; two or more are summarised as
					// Várias.
					if (pesquisa.Disponibilidade.Count == 1) { var descricaoDisp = DomainBase<Entidades.Produto, IProdutoRepository, IProdutoRules>.Repository.ConsultarDisponibilidade().Where(o => o.Codigo.ToString() == pesquisa.Disponibilidade[0].ToString()).FirstOrDefault(); item.FiltroFormatado += " - Disponibilidade: " + descricaoDisp.Nome.ToString(); }
					else if (pesquisa.Disponibilidade.Count > 1) { item.FiltroFormatado += " - Disponibilidade: Várias "; }
				}

				#endregion
			}

			// An empty result is reported by throwing DomainLayerException, not by returning an
			// empty list.
			if (retornoAll.Count == 0)
			{
				throw new DomainLayerException("Nenhum registro encontrado.");
			}

			return retornoAll;
		}

	}
}
