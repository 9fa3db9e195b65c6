/*
 * Link between a Template and an Acao that carries a Padrao flag. Equality and hashing use only
 * the template code and the action code, so two links to the same pair count as equal in
 * collections. The Padrao extension wraps AtualizarPadrao so the call can be chained.
 */
using GalraRo.Core;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Comum.Relatorio;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum.Relatorio
{
	public class TemplateAcao : DomainBaseRepository<TemplateAcao, ITemplateAcaoRepository>
	{
		protected TemplateAcao()
		{
		}

		public TemplateAcao(Template template, Acao acao)
		{
			Template = template;
			Acao = acao;
		}

		public virtual Acao Acao { get; set; }
		public virtual bool Padrao { get; set; }
		public virtual Template Template { get; set; }

		/// <summary>
		/// Setting the flag to true also passes this link to the repository's AtualizarPadraoAcao,
		/// while false only changes the local flag.
		/// </summary>
		public virtual void AtualizarPadrao(bool padrao)
		{
			Padrao = padrao;

			if (padrao) Repository.AtualizarPadraoAcao(this);
		}

		/// <summary>
		/// Template and Acao must both be set on each side, because their Codigo is read without
		/// null checks.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is TemplateAcao other && Equals(Template.Codigo, other.Template.Codigo) && Equals(Acao.Codigo, other.Acao.Codigo);
		}

		public override int GetHashCode()
		{
			// Hash comes from template code and action code concatenated, for example
			// 1 and 23 give 123, the same as 12 and 3.
			return $"{Template.Codigo}{Acao.Codigo}".ToInt32();
		}
	}

	public static class TemplateAcaoExtensions
	{
		public static TemplateAcao Padrao(this TemplateAcao templateAcao, bool padrao)
		{
			templateAcao.AtualizarPadrao(padrao);
			return templateAcao;
		}
	}
}
