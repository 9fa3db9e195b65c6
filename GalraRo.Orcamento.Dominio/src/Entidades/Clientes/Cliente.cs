/*
 * Holds a customer record and turns an incoming ClienteContract into saved state. The fluent Set
 * methods each assign a field and return the same instance, so Salvar(ClienteContract) can chain
 * them, merge the contract's address list through AtualizarEnderecos, hand the filled entity to
 * the inherited Rules through Salvar(), and only then call the inherited Repository. Several
 * properties are views over others. Oid writes through to Codigo, NomeCidade and SiglaUf reach
 * into the Cidade and Estado objects and create them on demand, and the JSON-named Pesquisa
 * properties read and write the same backing values.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Entidades.Clientes
{
    /// <summary>
    ///     Entidade Cliente
    /// </summary>
    [Serializable]
    public class Cliente : DomainBase<Cliente, IClienteRepository, IClienteRules>
    {
        #region Attributes

        /// <summary>
        /// _nome backs Nome, and the Nome getter itself can overwrite it.
        /// </summary>
        private string _nome;
        private int _oid;

        #endregion Attributes

        #region Constructors

        public Cliente()
        {
        }

        /// <summary>
        /// The argument is cast to object because C# rejects, at compile time, a base constructor
        /// initializer that would need dynamic dispatch.
        /// </summary>
        public Cliente(dynamic dynamicInstance) : base((object)dynamicInstance)
        {
        }

        #endregion Constructors

        #region Propriedades

        #region Campos da Tabela Cliente

        public int Codigo { get; set; }

        /// <summary>
        /// Setting Oid also sets Codigo, but setting Codigo leaves _oid untouched, so the two agree
        /// only when Oid is the one written last.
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

        public string Nome
        {
            // A null or empty name reads as "Consumidor Final", and that text is stored in _nome,
            // so after one read the field is no longer empty.
            get { return string.IsNullOrEmpty(_nome) ? _nome = "Consumidor Final" : _nome; }
            set { _nome = value; }
        }

        public DateTime? DataNascimento { get; set; }

        public string Email { get; set; }

        public string Telefone { get; set; }

        public string Celular { get; set; }

        #region Endereco

        public string Endereco { get; set; }

        public string NumeroEndereco { get; set; }

        public string ComplementoEndereco { get; set; }

        public string Bairro { get; set; }

        public string NomeCidade
        {
            get { return Cidade?.Nome; }
            set
            {
                // Writing a city name while Cidade is null creates a Cidade with default values,
                // so a name alone still yields a Cidade object with only its name filled.
                if (Cidade == null)
                    Cidade = new Cidade();

                Cidade.Nome = value;
            }
        }

        public Cidade Cidade { get; set; }

        /// <summary>
        /// This is an alias of SiglaUf under the JSON key sigla. Reading it gives null when Estado
        /// is null, and writing it creates Estado just as SiglaUf does.
        /// </summary>
        [JsonProperty("sigla")]
        public string SiglaUfPesquisa
        {
            get { return SiglaUf; }
            set { SiglaUf = value; }
        }

        public string SiglaUf
        {
            get { return Estado?.Sigla; }
            set
            {
                if (Estado == null)
                    Estado = new Estado();

                Estado.Sigla = value;
            }
        }

        public Estado Estado { get; set; }

        #endregion Endereco

        public string CpfCnpj { get; set; }

        /// <summary>
        /// CpfCnpjPesquisa, RazaoSocialPesquisa and InscricaoEstadualPesquisa are pass-throughs
        /// that carry these values under the listed JSON keys, while the plain properties hold the
        /// data.
        /// </summary>
        [JsonProperty("cgc")]
        public string CpfCnpjPesquisa
        {
            get { return CpfCnpj; }
            set { CpfCnpj = value; }
        }

        public string RazaoSocial { get; set; }

        [JsonProperty("razsoc")]
        public string RazaoSocialPesquisa
        {
            get { return RazaoSocial; }
            set { RazaoSocial = value; }
        }

        public string InscricaoEstadual { get; set; }

        [JsonProperty("inscricao_estadual")]
        public string InscricaoEstadualPesquisa
        {
            get { return InscricaoEstadual; }
            set { InscricaoEstadual = value; }
        }

        public string InscricaoSuframa { get; set; }

        public string Referencia { get; set; }

        public string Cep { get; set; }

        /// <summary>
        /// Only a CodigoTipoPessoa of 46 gives "J". Every other value, including the default 0,
        /// gives "F".
        /// </summary>
        public string TipoPessoa => CodigoTipoPessoa == 46 ? "J" : "F";

        public int CodigoTipoPessoa { get; set; }

        [JsonProperty("CID")]
        public int CodigoTipoPessoaPesquisa
        {
            get { return CodigoTipoPessoa; }
            set { CodigoTipoPessoa = value; }
        }

        #endregion Campos da Tabela Cliente

        #region Campos da Tabela apoio de Cliente

        public string Apelido { get; set; }

        public string Contato { get; set; }

        public bool Contribuinte { get; set; }

        public bool Representante { get; set; }

        public double CodigoVendedorRelacionado { get; set; }

        /// <summary>
        /// Nome do vendedor relacionado ao cliente atual
        /// </summary>
        public string VendedorRelacionado { get; set; }

        public Segmento Segmento { get; set; }

        #endregion Campos da Tabela apoio de Cliente

        #region Endereco

        #region Comercial

        public string Logradouro { get; set; }
        public int CodigoEndereco { get; set; }

        #endregion Comercial

        #region Entrega

        /// <summary>
        /// Both lists start empty rather than null, so Add and Clear work on a new instance without
        /// a check.
        /// </summary>
        public IList<Endereco> Enderecos { get; set; } = new List<Endereco>();
        public IList<FichaCrediario> ItensFichaCrediario { get; set; } = new List<FichaCrediario>();

        #endregion Entrega

        #endregion Endereco

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Executa todas as regras
        /// </summary>
        public Cliente Salvar()
        {
            // Hands the whole entity to the inherited Rules and returns the instance, so this call
            // can end a fluent chain, as in the contract overload.
            Rules.Salvar(this);

            return this;
        }

        public RegrasClienteContract ObterRegrasCadastroCliente(string parametroEmail, string parametroTelefone)
        {
            return Rules.ObterRegrasCadastroCliente(parametroEmail, parametroTelefone);
        }

        public Cliente AtualizarEnderecos(IList<EnderecoContract> enderecos)
        {
            // A null or empty list leaves the current addresses unchanged. Stored addresses that
            // are absent from the list are never removed here.
            if (enderecos == null || !enderecos.Any())
                return this;

            foreach (var enderecoContract in enderecos)
            {
                Endereco enderecoBanco;

                // A nonzero Codigo targets an existing address, and a code that is not found is
                // skipped without being added. Example: with stored codes 1 and 2 and incoming
                // codes 2, 0 and 7, address 2 is updated, a new address is appended for 0, 7 is
                // ignored and 1 stays as it was.
                if (enderecoContract.Codigo != 0)
                {
                    enderecoBanco = Enderecos.FirstOrDefault(e => e.Codigo == enderecoContract.Codigo);

                    if (enderecoBanco == null)
                        continue;
                }
                else
                {
                    // Codigo 0 means a new address. It is appended first, so it is filled through
                    // the same setter chain as an update.
                    enderecoBanco = new Endereco();
                    Enderecos.Add(enderecoBanco);
                }

                // Each classification is cast to TipoClassificacaoEndereco, and a null
                // Classificacoes reaches SetClassificacoes as null. City and state pass as codes
                // only.
                enderecoBanco.SetClassificacoes(enderecoContract.Classificacoes?.Select(c => (GalraRo.Comum.Enum.TipoClassificacaoEndereco)c).ToList())
                    .SetCep(enderecoContract.Cep)
                    .SetLogradouro(enderecoContract.Logradouro)
                    .SetNumero(enderecoContract.Numero)
                    .SetComplemento(enderecoContract.Complemento)
                    .SetBairro(enderecoContract.Bairro)
                    .SetCidade(enderecoContract.CodigoCidade)
                    .SetEstado(enderecoContract.CodigoEstado)
                    .SetReferencia(enderecoContract.Referencia);
            }

            return this;
        }

        /// <summary>Adiciona endereco na lista de enderecos</summary>
        /// <param name="endereco">The endereco.</param>
        public void AdicionarEndereco(Endereco endereco)
        {
            // Recreates the list if it was set to null, which the public setter allows.
            Enderecos = Enderecos ?? new List<Endereco>();
            Enderecos.Add(endereco);
        }

        #region Setters

        public Cliente SetNome(string nome)
        {
            Nome = nome;

            return this;
        }

        public Cliente SetApelido(string apelido)
        {
            Apelido = apelido;

            return this;
        }

        public Cliente SetRazaoSocial(string razaoSocial)
        {
            RazaoSocial = razaoSocial;

            return this;
        }

        public Cliente SetCep(string cep)
        {
            Cep = cep;
            return this;
        }

        public Cliente SetTelefone(string telefone)
        {
            // A null or empty value becomes null; otherwise every underscore is removed, so "(11)
            // 3333-444_" becomes "(11) 3333-444".
            Telefone = !string.IsNullOrEmpty(telefone) ? telefone.Replace("_", string.Empty) : null;
            return this;
        }

        public Cliente SetEndereco(string endereco, string complementoEndereco, string numeroEndereco, string bairro,
            int codigoCidade, string nomeCidade, int codigoEstado, string siglaUf, string referencia)
        {
            Endereco = endereco;
            ComplementoEndereco = complementoEndereco;
            NumeroEndereco = numeroEndereco;
            Bairro = bairro;
            Referencia = referencia;
            // City and state go through SetCidade and SetEstado, so their objects are replaced
            // only when the code changes.
            SetCidade(codigoCidade, nomeCidade);
            SetEstado(codigoEstado, siglaUf);
            return this;
        }

        public Cliente SetEstado(int codigoEstado, string siglaUf)
        {
            // Estado is rebuilt only when it is absent or its code differs. With the same code the
            // existing object is kept and the given siglaUf is not applied.
            if (Estado == null || Estado.Codigo != codigoEstado)
            {
                Estado = new Estado(codigoEstado)
                {
                    Sigla = siglaUf
                };
            }
            return this;
        }

        public Cliente SetCidade(int codigoCidade, string nomeCidade)
        {
            // Follows the same rule as SetEstado: nomeCidade takes effect only when a Cidade is
            // built for a different code.
            if (Cidade == null || Cidade.Codigo != codigoCidade)
            {
                Cidade = new Cidade(codigoCidade)
                {
                    Nome = nomeCidade
                };
            }
            return this;
        }

        public Cliente SetCpfCnpj(string cpfCnpj)
        {
            CpfCnpj = cpfCnpj;
            return this;
        }

        public Cliente SetInscricaoEstadual(string inscricaoEstadual)
        {
            InscricaoEstadual = inscricaoEstadual;
            return this;
        }

        public Cliente SetContribuinte(bool contribuinte)
        {
            Contribuinte = contribuinte;
            return this;
        }

        public Cliente SetInscricaoSuframa(string inscricaoSuframa)
        {
            InscricaoSuframa = inscricaoSuframa;
            return this;
        }

        public Cliente SetRepresentante(bool representante)
        {
            Representante = representante;
            return this;
        }

        public Cliente SetSegmento(double codigoSegmento)
        {
            // Compares the double codes exactly. An equal code keeps the current Segmento,
            // including its Nome.
            if (Segmento == null || Segmento.Codigo != codigoSegmento)
            {
                Segmento = new Segmento(codigoSegmento);
            }
            return this;
        }

        public Cliente SetVendedorRelacionado(string vendedorRelacionado)
        {
            VendedorRelacionado = vendedorRelacionado;
            return this;
        }

        public Cliente SetContato(string contato)
        {
            Contato = contato;
            return this;
        }

        public Cliente SetDataNascimento(DateTime? dataNascimento)
        {
            DataNascimento = dataNascimento;
            return this;
        }

        public Cliente SetEmail(string email)
        {
            Email = email;
            return this;
        }

        public Cliente SetCelular(string celular)
        {
            Celular = celular;
            return this;
        }

        #endregion Setters

        public void Salvar(ClienteContract clienteContract)
        {
            // Every field and the address list are set before the final Salvar() runs the rules,
            // so the rules see the whole contract.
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
                .SetEndereco(clienteContract.Endereco,
                    clienteContract.ComplementoEndereco,
                    clienteContract.NumeroEndereco,
                    clienteContract.Bairro,
                    clienteContract.CodigoCidade,
                    clienteContract.NomeCidade,
                    clienteContract.CodigoEstado,
                    clienteContract.SiglaUf,
                    clienteContract.Referencia)
                .SetInscricaoEstadual(clienteContract.InscricaoEstadual)
                .SetContribuinte(clienteContract.Contribuinte)
                .SetInscricaoSuframa(clienteContract.InscricaoSuframa)
                .SetSegmento(clienteContract.CodigoSegmento)
                .SetVendedorRelacionado(clienteContract.VendedorRelacionado)
                .SetContato(clienteContract.Contato)
                .AtualizarEnderecos(clienteContract.Enderecos)
                .Salvar();

            // Runs only after Rules.Salvar returns, because an exception from the rules propagates
            // and skips this call. It receives the inherited DynamicInstance together with this
            // entity.
            Repository.CarregarCliente(DynamicInstance, this);
        }

        public void LimparEnderecos()
        {
            // Empties the existing list in place, so any other reference to that list sees it
            // emptied as well.
            this.Enderecos.Clear();
        }

        #endregion Métodos
    }
}
