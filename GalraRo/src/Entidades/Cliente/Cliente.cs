/*
 * Models a customer record whose fields are filled either through the fluent Set methods or
 * through JSON-named alias properties that read and write the same underlying values. Several
 * read-only flags (required phone, mobile, email, segment, linked seller, address editing) are
 * recomputed on each read from parameters fetched through Parametro. Salvar(contract) copies a
 * contract into the entity with chained setters and merges its address list through
 * AtualizarEnderecos. It then passes the entity to the rules' Salvar, and only afterwards calls
 * the repository's CarregarCliente with DynamicInstance and this entity. Credit-form items come
 * from the repository, keyed by Codigo and the derived TipoPessoa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Reflection;
using GalraRo.Core.Validators;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Cliente;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using GalraRo.Regras.Cliente;

namespace GalraRo.Entidades.Cliente
{
	public class Cliente : DomainBase<Cliente, IClienteRepository, IClienteRules>
	{
		#region Construtores

		public Cliente()
		{
		}

		public Cliente(object dynamicInstance)
			: base(dynamicInstance)
		{
		}

		#endregion

		#region Propriedades

		public virtual string Apelido { get; set; }
		public virtual string Bairro { get; set; }
		public virtual string Celular { get; set; }

		public virtual bool CelularObrigatorio
		{
			get
			{
				// Required when the phone-inclusion parameter is "2", "3" or "4". For example, "3"
				// makes both this flag and TelefoneObrigatorio true, while "1" requires only the
				// landline.
				var parametroDebito = Parametro.Obter("PADRAO_INCLUSAO_DE_TELEFONE_DE_CLIENTE");
				return parametroDebito == "2" || parametroDebito == "3" || parametroDebito == "4";
			}
		}

		public virtual string Cep { get; set; }

		public virtual Cidade Cidade { get; set; }

		/// <summary>
		/// Usar para client side
		/// </summary>
		public virtual string CidadeUF { get { return string.Format("{0} / {1}", NomeCidade, SiglaUf); } }

		/// <summary>
		/// Classificações que são tipos de endereços: Faturamento, entrega, instalação, cobrança
		/// </summary>
		public virtual IList<int> Classificacoes { get; set; }

		public virtual int Codigo { get; set; }
		public virtual int CodigoEndereco { get; set; } // instalação, entrega, cobrança, faturamento
		public virtual int CodigoTipoPessoa { get; set; }

		/// <summary>
		/// Serialized as "CID" and forwarding to CodigoTipoPessoa, so a JSON payload sets the same
		/// value that TipoPessoa reads. The other *Pesquisa properties below alias their fields the
		/// same way.
		/// </summary>
		[JsonProperty("CID")]
		public virtual int CodigoTipoPessoaPesquisa
		{ 
			get { return CodigoTipoPessoa; }
			set { CodigoTipoPessoa = value; }
		}

		public virtual double CodigoVendedorRelacionado { get; set; }
		public virtual string ComplementoEndereco { get; set; }
		public virtual string Contato { get; set; }
		public virtual bool Contribuinte { get; set; }
		public virtual string CpfCnpj { get; set; }

		[JsonProperty("cgc")]
		public virtual string CpfCnpjPesquisa
		{ 
			get { return CpfCnpj; }
			set { CpfCnpj = value; }
		}

		public virtual DateTime? DataNascimento { get; set; }
		public virtual string Email { get; set; }

		/// <summary>
		/// Recomputed on every read from the current CpfCnpj, so changing the document number can
		/// change whether email is required.
		/// </summary>
		public virtual bool EmailObrigatorio { get { return ObrigatorioInformarEmail(CpfCnpj); } }
		public virtual string Endereco { get; set; }

		/// <summary>
		/// Todos os endereços do cliente
		/// </summary>
		public virtual IList<EnderecoCliente> Enderecos { get; set; } = new List<EnderecoCliente>();

		public virtual Estado Estado { get; set; }
		public virtual string InscricaoEstadual { get; set; }

		[JsonProperty("inscricao_estadual")]
		public virtual string InscricaoEstadualPesquisa
		{
			get { return InscricaoEstadual; }
			set { InscricaoEstadual = value; }
		}

		public virtual string InscricaoSuframa { get; set; }
		
		private IList<FichaCrediario> _itensFichaCrediario;
		public virtual IList<FichaCrediario> ItensFichaCrediario
		{
			// Loaded from the repository on first read and kept in the field afterwards, so a
			// later change to Codigo or CodigoTipoPessoa does not reload it. Because the ?? test
			// is on null, a null repository result is fetched again on the next read.
			get{ return _itensFichaCrediario ?? (_itensFichaCrediario = Repository.ListarItensFichaCrediario(Codigo, TipoPessoa)); }
		}

		public virtual string Logradouro { get; set; }

		private string _nome;
		public virtual string Nome
		{
			get { return _nome; }
			set { _nome = value; }
		}

		/// <summary>
		/// Utilizar este campo para mostrar o nome da cidade do cliente no client-side
		/// </summary>
		public virtual string NomeCidade {
			get { return Cidade != null ? Cidade.Nome : null; }
			// Writing a name creates an empty Cidade when none exists, so the getter returns null
			// only while no city object has been assigned.
			set
			{
				if (Cidade == null) Cidade = new Cidade();
				Cidade.Nome = value;
			}
		}

		public virtual string NumeroEndereco { get; set; }

		private int _oid;
		/// <summary>
		/// Setting Oid also overwrites Codigo, keeping both identifiers equal; setting Codigo alone
		/// leaves Oid unchanged.
		/// </summary>
		public virtual int Oid
		{ 
			get { return _oid; }
			set
			{
				_oid = value;
				Codigo = value;
			}
		}

		public virtual bool PermitirEditarEndereco
		{
			get
			{
				// Editing is denied whenever BLOQ_END_COB_ORCAMENTO matches "S". Otherwise
				// individuals may always edit, and legal entities may edit only when
				// ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE does not match "S".
				return !Parametro.Igual("BLOQ_END_COB_ORCAMENTO", "S", false)
					&& (TipoPessoa == TipoPessoa.Fisica ||
						!Parametro.Igual("ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE", "S", false));
			}
		}

		public virtual string RazaoSocial { get; set; }

		[JsonProperty("razsoc")]
		public virtual string RazaoSocialPesquisa
		{
			get { return RazaoSocial; }
			set { RazaoSocial = value; }
		}

		public virtual string Referencia { get; set; }
		public virtual bool Representante { get; set; }
		public virtual Segmento Segmento { get; set; }
		public virtual bool SegmentoObrigatorio { get { return Parametro.Igual("ENDERECO_TELEFONE_SEGMENTO_OBRIGATORIOS_CADASTRO_DE_CLIENTE", "S", false); } }

		public virtual string SiglaUf
		{
			get { return Estado != null ? Estado.Sigla : null; }
			set
			{
				if (Estado == null) Estado = new Estado();
				Estado.Sigla = value;
			}
		}

		[JsonProperty("sigla")]
		public virtual string SiglaUfPesquisa
		{
			get { return SiglaUf; }
			set { SiglaUf = value; }
		}

		public virtual string Telefone { get; set; }

		/// <summary>
		/// Telefone obrigatório se parametrizado
		/// </summary>
		public virtual bool TelefoneObrigatorio
		{
			get
			{
				// Required for values "1", "3" or "4" of the phone parameter. It is also required
				// whenever the combined address/phone/segment flag matches "S", whatever the phone
				// parameter holds.
				var parametroDebito = Parametro.Obter("PADRAO_INCLUSAO_DE_TELEFONE_DE_CLIENTE");
				return parametroDebito == "1" || parametroDebito == "3" || parametroDebito == "4" || 
					Parametro.Igual("ENDERECO_TELEFONE_SEGMENTO_OBRIGATORIOS_CADASTRO_DE_CLIENTE", "S", false);
			}
		}

		public virtual TipoPessoa TipoPessoa
		{
			// Derived only from CodigoTipoPessoa: 46 yields Juridica, and any other value,
			// including the default 0, yields Fisica.
			get { return CodigoTipoPessoa == 46 ? TipoPessoa.Juridica : TipoPessoa.Fisica; }
		}

		public virtual IList<GalraRo.Entidades.Vendedor.Vendedor> VendedoresRelacionados { get; set; }
		public virtual string VendedorRelacionado { get; set; }
		public virtual bool VendedorRelacionadoObrigatorio { get { return Parametro.Igual("ENDERECO_TELEFONE_SEGMENTO_OBRIGATORIOS_CADASTRO_DE_CLIENTE", "S", false); } }
		
		#endregion

		#region Métodos

		public virtual void AdicionarEndereco(EnderecoCliente endereco)
		{
			// Recreates the list if it was set to null, so adding does not depend on a collection
			// already being present.
			Enderecos = Enderecos ?? new List<EnderecoCliente>();
			Enderecos.Add(endereco);
		}

		/// <summary>
		/// Merges contract addresses into Enderecos and returns this so the call can continue a
		/// fluent chain. A null or empty input leaves the existing addresses untouched rather than
		/// clearing them.
		/// </summary>
		public virtual Cliente AtualizarEnderecos(IList<EnderecoContract> enderecos)
		{
			if (enderecos == null || !enderecos.Any()) return this;

			EnderecoCliente nEndereco;

			foreach (var endereco in enderecos)
			{
				// A non-zero Codigo updates the matching existing address, while Codigo 0 appends
				// a new address owned by this customer. For example, codes {5, 0} update address 5
				// and add one new entry.
				if (endereco.Codigo != 0)
					nEndereco = Enderecos?.FirstOrDefault(e => e.Codigo == endereco.Codigo);
				else
				{
					nEndereco = new EnderecoCliente(this);
					if (Enderecos == null) { Enderecos = new List<EnderecoCliente>();}
					Enderecos.Add(nEndereco);
				}

				// A non-zero code with no matching address, or with a null list, is skipped
				// silently, so unknown codes never create entries.
				if (nEndereco == null) continue;

				nEndereco
					.SetClassificacoes(endereco.Classificacoes)
					.SetCep(endereco.Cep)
					.SetLogradouro(endereco.Logradouro)
					.SetNumero(endereco.Numero)
					.SetComplemento(endereco.Complemento)
					.SetBairro(endereco.Bairro)
					.SetCidade(endereco.CodigoCidade)
					.SetEstado(endereco.CodigoEstado)
					.SetReferencia(endereco.Referencia);
			}

			return this;
		}

		public virtual void LimparEnderecos()
		{ Enderecos.Clear(); }

		public virtual IList<string> ListarEmails()
		{
			return Repository.ListarEmails(Codigo);
		}

		/// <summary>
		/// Builds the credit form from the template items for the customer's TipoPessoa. Saved
		/// Data, Valor, Texto and TextoLongo are copied onto them wherever CodigoDadoAdicional
		/// matches, so every template field appears even if the customer never filled it.
		/// </summary>
		public virtual IList<FichaCrediario> ListarFichaCrediario()
		{
			var listaFichaTipo = Repository.ListarItensFichaCrediario(TipoPessoa);

			// With no template items there is no form at all, so callers receive null instead of
			// an empty list.
			if (listaFichaTipo == null || !listaFichaTipo.Any())
				return null;

			var listaFicha = Repository.ListarItensFichaCrediario(Codigo, TipoPessoa);

			// With no saved answers, the bare template is returned unchanged.
			if (listaFicha == null || !listaFicha.Any())
				return listaFichaTipo;

			// Template items without a saved counterpart keep their own values. Saved items whose
			// code is absent from the template are left out of the result.
			foreach (var itemFichaTipo in listaFichaTipo)
			{
				var itemExistenteFicha =
					listaFicha.FirstOrDefault(i => i.CodigoDadoAdicional == itemFichaTipo.CodigoDadoAdicional);

				if (itemExistenteFicha == null)
					continue;

				itemFichaTipo.Data = itemExistenteFicha.Data;
				itemFichaTipo.Valor = itemExistenteFicha.Valor;
				itemFichaTipo.Texto = itemExistenteFicha.Texto;
				itemFichaTipo.TextoLongo = itemExistenteFicha.TextoLongo;
			}

			return listaFichaTipo;
		}

		public static bool ObrigatorioInformarEmail(string numeroCpfCnpj)
		{
			// A number valid as a CPF is classed "F"; otherwise a valid CNPJ is classed "J". A
			// number valid as neither never requires email.
			string tipoDocumento = CPFValidator.Validate(numeroCpfCnpj) ? "F" : CNPJValidator.Validate(numeroCpfCnpj) ? "J" : null;

			if (string.IsNullOrEmpty(tipoDocumento)) return false;

			var parametroDebito = Parametro.Obter("PADRAO_INCLUSAO_DE_EMAIL_DE_CLIENTE");
			// Parameter "2" requires email for both kinds, and "1" only for CNPJ holders. For
			// example, a valid CNPJ with "1" returns true, and a valid CPF with "1" returns false.
			return (tipoDocumento == "J" && parametroDebito == "1") || parametroDebito == "2";
		}

		/// <summary>
		/// Most contract fields are assigned directly, so nulls in the contract overwrite current
		/// values. City, state and segment are replaced only when their codes change.
		/// </summary>
		public virtual void Salvar(GalraRo.Cliente.Contratos.ClienteContract clienteContract)
		{
			SetNome(clienteContract.Nome)
				.SetRazaoSocial(clienteContract.RazaoSocial)
				.SetCpfCnpj(clienteContract.CpfCnpj)
				.SetDataNascimento(clienteContract.DataNascimento)
				.SetEmail(clienteContract.Email)
				.SetApelido(clienteContract.Apelido)
				.SetRazaoSocial(clienteContract.RazaoSocial)
				.SetCep(clienteContract.Cep)
				.SetTelefone(clienteContract.Telefone)
				.SetCelular(clienteContract.Celular)
				.SetEndereco(clienteContract.Endereco, clienteContract.ComplementoEndereco, clienteContract.NumeroEndereco,
					clienteContract.Bairro, clienteContract.CodigoCidade, clienteContract.NomeCidade,
					clienteContract.CodigoEstado, clienteContract.SiglaUf, clienteContract.Referencia)
				.SetInscricaoEstadual(clienteContract.InscricaoEstadual)
				.SetContribuinte(clienteContract.Contribuinte)
				.SetInscricaoSuframa(clienteContract.InscricaoSuframa)
				.SetSegmento(clienteContract.CodigoSegmento)
				.SetVendedorRelacionado(clienteContract.VendedorRelacionado)
				.SetContato(clienteContract.Contato)
				.SetClassificacoes(clienteContract.Classificacoes)
				.AtualizarEnderecos(clienteContract.Enderecos)
				.Salvar();

			// Runs after the rules' Salvar, so the repository receives the entity as it stood once
			// the rules completed.
			Repository.CarregarCliente(DynamicInstance, this);
		}

		public virtual Cliente Salvar()
		{
			// Hands the entity to the rules' Salvar and returns this so the call can end a fluent
			// chain.
			Rules.Salvar(this);
			return this;
		}

		public virtual Cliente SetApelido(string apelido)
		{
			Apelido = apelido;
			return this;
		}

		public virtual Cliente SetCelular(string celular)
		{
			Celular = celular;
			return this;
		}

		public virtual Cliente SetCep(string cep)
		{
			Cep = cep;
			return this;
		}

		public virtual Cliente SetCidade(int codigoCidade, string nomeCidade)
		{
			// The city is replaced only when the code differs. With the same code, the existing
			// object and its name stay as they are even if nomeCidade differs.
			if (Cidade == null || Cidade.Codigo != codigoCidade)
				Cidade = new Cidade(codigoCidade) {Nome = nomeCidade};
			return this;
		}

		public virtual Cliente SetClassificacoes(IList<int> classificacoes)
		{
			Classificacoes = classificacoes;
			return this;
		}

		public virtual Cliente SetContato(string contato)
		{
			Contato = contato;
			return this;
		}

		public virtual Cliente SetContribuinte(bool contribuinte)
		{
			Contribuinte = contribuinte;
			return this;
		}

		public virtual Cliente SetCpfCnpj(string cpfCnpj)
		{
			CpfCnpj = cpfCnpj;
			return this;
		}

		public virtual Cliente SetDataNascimento(DateTime? dataNascimento)
		{
			DataNascimento = dataNascimento;
			return this;
		}

		public virtual Cliente SetEmail(string email)
		{
			Email = email;
			return this;
		}

		public virtual Cliente SetEndereco(string endereco, string complementoEndereco, string numeroEndereco, string bairro, int codigoCidade, string nomeCidade, int codigoEstado, string siglaUf, string referencia)
		{
			Endereco = endereco;
			ComplementoEndereco = complementoEndereco;
			NumeroEndereco = numeroEndereco;
			Bairro = bairro;
			Referencia = referencia;
			SetCidade(codigoCidade, nomeCidade);
			SetEstado(codigoEstado, siglaUf);
			return this;
		}

		public virtual Cliente SetEstado(int codigoEstado, string siglaUf)
		{
			// Same rule as SetCidade: a matching codigoEstado keeps the current Estado and ignores
			// a different siglaUf.
			if (Estado == null || Estado.Codigo != codigoEstado)
				Estado = new Estado(codigoEstado) {Sigla = siglaUf};
			return this;
		}

		public virtual Cliente SetInscricaoEstadual(string inscricaoEstadual)
		{
			InscricaoEstadual = inscricaoEstadual;
			return this;
		}

		public virtual Cliente SetInscricaoSuframa(string inscricaoSuframa)
		{
			InscricaoSuframa = inscricaoSuframa;
			return this;
		}

		public virtual Cliente SetNome(string nome)
		{
			Nome = nome;
			return this;
		}
		public virtual Cliente SetRazaoSocial(string razaoSocial)
		{
			RazaoSocial = razaoSocial;
			return this;
		}

		public virtual Cliente SetRepresentante(bool representante)
		{
			Representante = representante;
			return this;
		}

		public virtual Cliente SetSegmento(double codigoSegmento)
		{
			// Compares codes as doubles; a matching code keeps the existing Segmento instance.
			if (Segmento == null || Segmento.Codigo != codigoSegmento)
				Segmento = new Segmento(codigoSegmento);
			return this;
		}
	
		public virtual Cliente SetTelefone(string telefone)
		{
			// Strips underscore placeholders, so "12_34" becomes "1234". Null or empty input
			// stores null rather than an empty string.
			Telefone = !string.IsNullOrEmpty(telefone)
								? telefone.Replace("_", string.Empty)
								: null;
			return this;
		}
		public virtual Cliente SetVendedorRelacionado(string vendedorRelacionado)
		{
			VendedorRelacionado = vendedorRelacionado;
			return this;
		}

		#endregion
	}
}
