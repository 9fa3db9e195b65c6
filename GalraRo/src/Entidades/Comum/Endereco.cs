/*
 * Address entity whose fluent setters each assign one field and return the same instance, so calls
 * can be chained. Several properties mirror one another: setting Oid or OidEndereco also writes
 * Codigo, and setting Rua also writes Logradouro. Classificacoes is a list of enum values that
 * AdicionarClassificacao creates on first use. DescricaoClassificacoes renders that list as text,
 * and PermitirEditar checks it against the BLOQ_END_COB_ORCAMENTO parameter read through
 * Parametro.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalraRo.Comum;
using GalraRo.Core.Enums;
using GalraRo.Regras.Comum;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class Endereco : DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>
    {
        #region Campos Privados

        private int _oid;
		private int _oidEndereco;
        private string _rua;
        #endregion

        #region Propriedades Públicas

        public string Bairro{ get; set; }
        public string Cep { get; set; }
        public Cidade Cidade { get; set; }
        public IList<TipoClassificacaoEndereco> Classificacoes { get; set; }
        public int Codigo { get; set; }
        public string Complemento { get; set; }
        /// <summary>
        /// Joins each classification's enum description, putting ", " before every entry but the
        /// first, so two entries A and B give "descA, descB". A null or empty list returns null
        /// rather than an empty string.
        /// </summary>
        public string DescricaoClassificacoes
        {
            get
            {
                if (Classificacoes == null || !Classificacoes.Any()) return null;
                var sb = new StringBuilder();
                var divisor = string.Empty;

                foreach (var classificacao in Classificacoes)
                {
                    sb.Append(string.Format("{0}{1}", divisor, EnumHelper.GetItemDescription(classificacao.GetType(), classificacao.ToString())));
                    if (string.IsNullOrEmpty(divisor)) divisor = ", ";
                }
                return sb.ToString();
            }
        }
        public Estado Estado { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// Writing Oid overwrites Codigo, and so does writing OidEndereco, so whichever of the two
        /// is set last decides Codigo.
        /// </summary>
        public int Oid
        {
            get { return _oid; }
	        set
	        {
				_oid = value;
				Codigo = value;
			}
        }
        public int OidEndereco
        {
            get { return _oidEndereco; }
            set
			{
				_oidEndereco = value;
				Codigo = value;
			}
        }
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, editing is allowed when the parameter is not
        /// "S" (compared ignoring case), or when a list exists and holds no Cobranca entry. With
        /// the parameter at "S" and Classificacoes null, the result is false.
        /// </summary>
        public virtual bool PermitirEditar
        {
            get { return !Parametro.Igual("BLOQ_END_COB_ORCAMENTO", "S") || Classificacoes != null && Classificacoes.All(c => c != TipoClassificacaoEndereco.Cobranca); }
        }
        public string Referencia { get; set; }
        /// <summary>
        /// Setting Rua copies the value into Logradouro, while setting Logradouro alone leaves Rua
        /// unchanged.
        /// </summary>
        public string Rua
        {
            get { return _rua; }
			set { _rua = value; Logradouro = value; }
        }

        #endregion
        /// <summary>
        /// Creates the list on first use and does not check for duplicates, so adding the same type
        /// twice stores it twice.
        /// </summary>
        public void AdicionarClassificacao(TipoClassificacaoEndereco tipoClassificacao)
        {
            Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>();
            Classificacoes.Add(tipoClassificacao);
        }

        public Endereco SetBairro(string bairro)
        {
            Bairro = bairro;
            return this;
        }

        public Endereco SetCep(string cep)
        {
            this.Cep = cep;
            return this;
        }

        /// <summary>
        /// Builds a new Cidade only when none is set or the code differs, so repeating the same
        /// code keeps the current instance.
        /// </summary>
        public Endereco SetCidade(int codigoCidade)
        {
            if (Cidade == null || Cidade.Codigo != codigoCidade) Cidade = new Cidade(codigoCidade);
            return this;
        }


        /// <summary>
        /// Replaces the list reference exactly as given, including with null.
        /// </summary>
        public Endereco SetClassificacoes(IList<TipoClassificacaoEndereco> classificacoes)
        {
            this.Classificacoes = classificacoes;
            return this;
        }

        public Endereco SetComplemento(string complemento)
        {
            this.Complemento = complemento;
            return this;
        }



        /// <summary>
        /// Same rule as SetCidade: the current Estado is kept when its code already matches.
        /// </summary>
        public Endereco SetEstado(int codigoEstado)
        {
            if (Estado == null || Estado.Codigo != codigoEstado) Estado = new Estado(codigoEstado);
            return this;
        }

        public Endereco SetLogradouro(string logradouro)
        {
            this.Logradouro = logradouro;
            return this;
        }

        public Endereco SetNumero(string numero)
        {
            this.Numero = numero;
            return this;
        }

        public Endereco SetReferencia(string referencia)
        {
            this.Referencia = referencia;
            return this;
        }

        public Endereco SetTipo(ClassificacaoEndereco tipo)
        {
            return this;
        }
	}
}
