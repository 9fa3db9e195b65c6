/*
 * Entity built on ItemBase that merges incoming contracts into its communication and address
 * lists, and stores CpfCnpj and InscricaoEstadual as additional-data entries through
 * AtualizarAditivo. AtualizarComunicacao and AtualizarEndereco each look for an existing entry,
 * otherwise create and append one, then copy the contract's fields onto it. A person made through
 * the public constructor is flagged Novo, so the first SaveOrUpdate creates its category
 * classification. InscricaoEstadual is loaded lazily from the additional data and cached.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
	public class Pessoa : ItemBase<Pessoa, IPessoaRepository>
	{
		#region Campos Privados

		string _nome;
		string _inscricaoEstadual;

		#endregion

		#region Propriedades públicas

		/// <summary>
		/// A null contract is ignored. Lookup goes first by Codigo and then by type, value and
		/// address through ObterComunicacaoPorTipoValorEndereco, so a contract without a matching
		/// code still updates an equal entry instead of duplicating it.
		/// </summary>
		public virtual void AtualizarComunicacao(ComunicacaoContract comunicacaoContract)
		{
			if (comunicacaoContract == null) return;

			var comunicacao = Comunicacoes?.FirstOrDefault(c => c.Codigo == comunicacaoContract.Codigo)
							  ?? ObterComunicacaoPorTipoValorEndereco(comunicacaoContract.Tipo, comunicacaoContract.Valor, comunicacaoContract.CodigoEndereco);

			// The new Comunicacao is tied to this person's Item and appended, with the list
			// created if needed.
			if (comunicacao == null)
			{
				comunicacao = new Comunicacao(Item);
				Comunicacoes = Comunicacoes ?? new List<Comunicacao>();
				Comunicacoes.Add(comunicacao);
			}

			comunicacao.Tipo = comunicacaoContract.Tipo;
			comunicacao.Valor = comunicacaoContract.Valor;
			// Without a CodigoEndereco, the address falls back to the fixed value 7.
			if (comunicacaoContract.CodigoEndereco.HasValue)
			{
				comunicacao.DefinirEndereco(comunicacaoContract.CodigoEndereco.Value);
			}
			else
			{
				comunicacao.DefinirEndereco(7);
			}
		}

		/// <summary>
		/// A null contract is ignored. Matching is by Codigo only, so a code that is not already in
		/// the list adds a new EnderecoPessoa.
		/// </summary>
		public virtual void AtualizarEndereco(EnderecoPessoaContract enderecoContract)
		{
			if (enderecoContract == null) return;

			var endereco = Enderecos?.FirstOrDefault(e => e.Codigo == enderecoContract.Codigo);

			if (endereco == null)
			{
				endereco = new EnderecoPessoa(this);
				Enderecos = Enderecos ?? new List<EnderecoPessoa>();
				Enderecos.Add(endereco);
			}

			endereco.Bairro = enderecoContract.Bairro;
			endereco.Cep = enderecoContract.Cep;
			endereco.Complemento = enderecoContract.Complemento;
			endereco.Numero = enderecoContract.Numero;
			endereco.Referencia = enderecoContract.Referencia;
			endereco.Rua = enderecoContract.Rua;
			endereco.DefinirCidade(enderecoContract.Cidade);
			// The integration code is set as text only when it is present; an absent one leaves
			// any earlier value in place.
			if (enderecoContract.CodigoIntegracao.HasValue) endereco.DefinirCodigoIntegracao(enderecoContract.CodigoIntegracao.Value.ToString());

			// Each classification is passed to AdicionarClassificacao, and existing ones are not
			// cleared here.
			if (enderecoContract.Classificacoes?.Any() == true)
			{
				foreach (var classificacao in enderecoContract.Classificacoes)
				{
					endereco.AdicionarClassificacao(classificacao);
				}
			}
		}

		#endregion

		#region Métodos privados

		/// <summary>
		/// Only the Fornecedor category creates a classification; any other category does nothing.
		/// </summary>
		void CriarCategoria()
		{
			switch (Categoria)
			{
				case CategoriaPessoa.Fornecedor:
					CriarCategoriaFornecedor();
					break;
			}
		}

		/// <summary>
		/// Reads Item.Codigo for the new Classificacao and saves that classification at once.
		/// </summary>
		void CriarCategoriaFornecedor()
		{
			var categoria = new Classificacao();

			categoria.DefinirCategoria(((int) CategoriaPessoa.Fornecedor).ToInt32());
			categoria.DefinirItem(Item.Codigo);
			
			categoria.SaveOrUpdate();
		}

		/// <summary>
		/// Sets the property and also writes the same value as additional data under the CpfCnpj
		/// code.
		/// </summary>
		public virtual void DefinirCpfCnpj(string cpfCnpj)
		{
			CpfCnpj = cpfCnpj;
			AtualizarAditivo(((int)CodigosDadoAdicional.CpfCnpj).ToInt32(), cpfCnpj);
		}

		/// <summary>
		/// Writes only the additional data; the cached _inscricaoEstadual that InscricaoEstadual
		/// reads is not touched.
		/// </summary>
		public virtual void DefinirInscricaoEstadual(string inscricaoEstadual)
		{
			AtualizarAditivo(((int) CodigosDadoAdicional.InscricaoEstadual).ToInt32(), inscricaoEstadual);
		}

		/// <summary>
		/// When the entry has an address or a code is given, the entry's address code must equal
		/// codigoEndereco, or 0 if none is given. Examples: an entry with no address and a code of
		/// 5 is skipped; an entry with address 3 and no code is skipped; when neither side has one,
		/// only the type and value test applies.
		/// </summary>
		public virtual Comunicacao ObterComunicacaoPorTipoValorEndereco(GalraRo.Comum.TipoComunicacao tipo, string valor, int? codigoEndereco = null)
		{
			return Comunicacoes?.FirstOrDefault(c =>
			{
				if ((c.Endereco != null || codigoEndereco.HasValue) && !((c.Endereco?.Codigo) == (codigoEndereco ?? 0)))
					return false;
				return c.Tipo == tipo
				       && c.Valor == valor;
			});
		}

		#endregion



		public override void SaveOrUpdate()
		{
			base.SaveOrUpdate();

            // The category is created after the base save so the item code exists; Novo is then
            // cleared, so it is created only once.
            if(Novo) { CriarCategoria(); Novo = false; }
		}

		#region Construtores

		protected Pessoa() : base(46, 7)
		{
		}

		/// <summary>
		/// Categoria is get-only, so it can be assigned only in a constructor. Novo is set so that
		/// the first SaveOrUpdate creates the category classification.
		/// </summary>
		public Pessoa(CategoriaPessoa categoria) : this()
		{
			Categoria = categoria;
			Novo = true;
		}

		#endregion

		#region Propriedades públicas

		public virtual bool Novo { get; set; }

		public virtual CategoriaPessoa Categoria { get; }
		public virtual IList<Comunicacao> Comunicacoes { get; set; }
		public virtual string CpfCnpj { get; protected set; }
		public virtual string InscricaoEstadual
		{
			// Loads from the additional data when the cache is null or empty and stores the
			// result, so an empty stored value is fetched again on every read.
			get { return string.IsNullOrEmpty(_inscricaoEstadual) ? _inscricaoEstadual = ObterAditivoTexto(((int)CodigosDadoAdicional.InscricaoEstadual).ToInt32()) : _inscricaoEstadual; }
		}
		public virtual IList<EnderecoPessoa> Enderecos { get; set; }
		public virtual string RazaoSocial{ get; set; }

		#endregion
	}
}
