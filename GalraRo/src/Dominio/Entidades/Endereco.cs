using GalraRo.Comum.Enum;
using GalraRo.Core.Enums;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Endereco
    /// </summary>
    [System.Serializable]
    public class Endereco
        : DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>
    {
        #region Fields
        private int _oid;
        private int _oidEndereco;
        private string _rua;
        #endregion
        #region Properties

        /// <summary>
        /// Oid and OidEndereco both write Codigo, so Codigo holds whichever of the two was set
        /// last.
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
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Cep
        /// </summary>
        public string Cep { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Logradouro
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Rua is an alias that also sets Logradouro; SetLogradouro does not update Rua.
        /// </summary>
        public string Rua
        {
            get { return _rua; }
            set
            {
                _rua = value;
                Logradouro = value;
            }
        }

        /// <summary>
        /// Obtém/Define o valor da propriedade Numero
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Complemento
        /// </summary>
        public string Complemento { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Bairro
        /// </summary>
        public string Bairro { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Cidade
        /// </summary>
        public Cidade Cidade { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Estado
        /// </summary>
        public Estado Estado { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Referencia
        /// </summary>
        public string Referencia { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Classificacoes
        /// </summary>
        public IList<TipoClassificacaoEndereco> Classificacoes { get; set; }

        /// <summary>
        /// Builds a comma-separated text from each classification's enum description, for example
        /// "A, B" for two items. Returns null for a null or empty list.
        /// </summary>
        public string DescricaoClassificacoes
        {
            get
            {
                if (Classificacoes == null || !Classificacoes.Any())
                {
                    return null;
                }

                var retorno = new StringBuilder();

                var separador = string.Empty;
                foreach (var classif in Classificacoes)
                {
                    retorno.Append(string.Format("{0}{1}", separador, EnumHelper.GetItemDescription(classif.GetType(), classif.ToString())));
                    // The first item gets no leading separator; every later item is prefixed with
                    // ", ".
                    if (string.IsNullOrEmpty(separador))
                    {
                        separador = ", ";
                    }
                }

                return retorno.ToString();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Define o logradouro do Endereco
        /// </summary>
        /// <param name="logradouro">Nome do logradouro que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetLogradouro(string logradouro)
        {
            Logradouro = logradouro;
            return this;
        }

        /// <summary>
        /// Define o numero do Endereco
        /// </summary>
        /// <param name="numero">Numero que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetNumero(string numero)
        {
            Numero = numero;
            return this;
        }

        /// <summary>
        /// Define o CEP do Endereco
        /// </summary>
        /// <param name="cep">Cep que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetCep(string cep)
        {
            Cep = cep;
            return this;
        }

        /// <summary>
        /// Define o complemento do Endereco
        /// </summary>
        /// <param name="complemento">Complemento que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetComplemento(string complemento)
        {
            Complemento = complemento;
            return this;
        }

        /// <summary>
        /// Define o bairro do Endereco
        /// </summary>
        /// <param name="bairro">Bairro que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetBairro(string bairro)
        {
            Bairro = bairro;
            return this;
        }

        /// <summary>
        /// Define a cidade do Endereco
        /// </summary>
        /// <param name="codigoCidade">Codigo da cidade que sera atribuida ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetCidade(int codigoCidade)
        {
            // Replaces the city only when the code changes, so an existing instance with the same
            // code keeps its name.
            if (Cidade == null || Cidade.Codigo != codigoCidade)
            {
                Cidade = new Cidade(codigoCidade);
            }
            return this;
        }

        /// <summary>
        /// Define o estado do Endereco
        /// </summary>
        /// <param name="codigoEstado">Codigo do estado que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetEstado(int codigoEstado)
        {
            // Same rule as SetCidade: a new Estado is created only when the code differs.
            if (Estado == null || Estado.Codigo != codigoEstado)
            {
                Estado = new Estado(codigoEstado);
            }
            return this;
        }

        /// <summary>
        /// Define a referencia do Endereco
        /// </summary>
        /// <param name="referencia">Referencia que sera atribuida ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetReferencia(string referencia)
        {
            Referencia = referencia;
            return this;
        }

        /// <summary>
        /// Define o tipo do Endereco
        /// </summary>
        /// <param name="tipo">Tipo que sera atribuido ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetTipo(ClassificacaoEndereco tipo)
        {
            return this;
        }

        /// <summary>
        /// Adicionar classificacao
        /// </summary>
        /// <param name="tipoClassificacao"></param>
        public void AdicionarClassificacao(TipoClassificacaoEndereco tipoClassificacao)
        {
            // Creates the list on first use, so callers may add to an address that has no
            // classifications yet. Duplicates are not filtered.
            this.Classificacoes = this.Classificacoes ?? new List<TipoClassificacaoEndereco>();
            this.Classificacoes.Add(tipoClassificacao);
        }

        /// <summary>
        /// Define as classificacoes do Endereco
        /// </summary>
        /// <param name="classificacoes">Classificacoes que sera atribuida ao Endereco</param>
        /// <returns>Endereco.</returns>
        public Endereco SetClassificacoes(IList<TipoClassificacaoEndereco> classificacoes)
        {
            // Stores the caller's list itself, so later changes to that list show up here.
            Classificacoes = classificacoes;
            return this;
        }
        #endregion

    }
}
