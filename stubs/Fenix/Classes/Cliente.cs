// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class "Cliente":
// the clients of the database (section "clientes"), positioned by code (DefinirValor("cdCliente", n))
// and read field by field, with the client's address as a cursor of one address (oEndereco) whose
// city and state codes come from the section "cidades". The quote's oCliente is one of these. Like
// every business object it keeps its address whether or not a client is loaded: without one, the
// fields read empty and the cursor has no address.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Cliente : ObjetoNegocio
    {
        private JObject _cliente;

        public bool DefinirValor(string campo, int valor)
        {
            if (!string.Equals(campo, "cdCliente", StringComparison.OrdinalIgnoreCase))
                throw Falha(string.Format("Campo {0} desconhecido.", campo), "DefinirValor");

            var cliente = Dados.Linhas("clientes").FirstOrDefault(c => (int)c["codigo"] == valor);
            if (cliente == null)
                return Recusar(string.Format("Cliente {0} não encontrado.", valor));

            _cliente = cliente;
            oEndereco.Posicionar(cliente, Cidade((string)cliente["cidade"], (string)cliente["uf"]));
            return true;
        }

        /// <summary>The same by the client's code alone (GalraRo.Cliente.Repositorios ClienteRepository.ObterCliente).</summary>
        public bool DefinirValor(int valor) => DefinirValor("cdCliente", valor);

        public bool LimparPropriedades()
        {
            _cliente = null;
            oEndereco.Posicionar(null, null);
            return true;
        }

        public EnderecoCliente oEndereco { get; } = new EnderecoCliente();

        internal JObject Linha => _cliente;

        public int ObterOID() => (int?)_cliente?["oid"] ?? 0;

        public int ObterOid() => ObterOID();

        public string ObterNome() => (string)_cliente?["razsoc"];

        public string cRazaoSocial => (string)_cliente?["razsoc"];

        public string cApelido => (string)_cliente?["sigla"];

        public string ObterIdentificador() => (string)_cliente?["cgc"];

        public string cInscrEstadual => (string)_cliente?["inscricao_estadual"];

        public bool lContribuinte => cInscrEstadual != null && cInscrEstadual != "ISENTO";

        public string cEmailNfe => (string)_cliente?["email"];

        public string cTelefone => (string)_cliente?["telefone"];

        public DateTime? dDataNascimento => (DateTime?)_cliente?["dataNascimento"];

        public string cInscrSuframa => (string)_cliente?["inscricaoSuframa"];

        public string cCelular => (string)_cliente?["celular"];

        public string cNomeContato => (string)_cliente?["contato"];

        public bool lRepresentante => (bool?)_cliente?["representante"] ?? false;

        public double ObterOIDVendedorRelacionado() => (double?)_cliente?["oidVendedorRelacionado"] ?? 0;

        public string cVendedorRelacionado => (string)_cliente?["vendedorRelacionado"];

        public double ObterOIDSegmento() => (double?)_cliente?["oidSegmento"] ?? 0;

        /// <summary>The client's address: a cursor (Primeiro, Proximo) over the one address of its row.</summary>
        public class EnderecoCliente : ObjetoFenix
        {
            private JObject _cliente;
            private JObject _cidade;

            internal void Posicionar(JObject cliente, JObject cidade)
            {
                _cliente = cliente;
                _cidade = cidade;
            }

            public bool Primeiro() => _cliente != null;

            public bool Proximo() => false;

            public int ObterOIDEndereco() => (int?)_cliente?["oid"] ?? 0;

            public string cRua => (string)_cliente?["endereco"];

            public string cNumero => (string)_cliente?["numero"];

            public string cComplemento => (string)_cliente?["complemento"];

            public string cReferencia => (string)_cliente?["referencia"];

            public string cBairro => (string)_cliente?["bairro"];

            public string cCep => (string)_cliente?["cep"];

            public string cCidade => (string)_cliente?["cidade"];

            public string cUF => (string)_cliente?["uf"];

            public int ObterOIDCidade() => (int?)_cidade?["oid"] ?? 0;

            public int ObterOidProvincia() => (int?)_cidade?["oidEstado"] ?? 0;

            /// <summary>The address's classifications (billing, delivery...): none are kept in the rows.</summary>
            public Classificacoes oClassificacao { get; } = new Classificacoes();

            public class Classificacoes : ObjetoFenix
            {
                public bool Primeiro() => false;

                public bool Proximo() => false;
            }
        }
    }
}
