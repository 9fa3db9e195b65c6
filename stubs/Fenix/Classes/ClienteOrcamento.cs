// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ClienteOrcamento": a client's record as the quote's client form writes it (GalraRo.Cliente.Regras ClienteRules). It is
// positioned on a client of the database (DefinirValor) or left new, its fields, addresses (oEndereco: a
// cursor whose current address has its classifications, oClassificacao) and the client's
// classifications are set one by one, and GravarAvulso writes it into the section "clientes" (a new
// client gets the next code): the main address in the row's own fields, which "Cliente" and the
// client search read, every address with its classifications under "enderecos". It reads back as
// "Cliente" does.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    /// <summary>
    /// Keeps a client as a live reference to its JSON row in the section "clientes". DefinirValor
    /// loads the row's fields and copies its addresses into oEndereco, or builds a single address
    /// from the row's own fields when no "enderecos" list is saved. GravarAvulso copies everything
    /// back into that same row under a lock. GravarAvulso refuses a blank name, a blank CPF/CNPJ,
    /// or a CPF/CNPJ whose digits match another row's. A new client takes the highest code plus one
    /// (1 in an empty section) as both code and oid, and more than 11 digits makes it "J".
    /// Addresses still at oid 0 get codes on saving: the first one takes the client's oid, and any
    /// other takes the client's oid × 100 + its position, so client 7's third new address becomes
    /// 702. Classificacoes wraps the list it is given, so Adicionar and Remover change what is
    /// written later. Obter and Remover count from 1, while the cursor counts from 0.
    /// </summary>
    public class ClienteOrcamento : ObjetoNegocio
    {
        private JObject _linha;

        public ClienteOrcamento()
        {
            oEndereco = new Enderecos(this);
            oClassificacao = new Classificacoes(new List<int>());
        }

        public Enderecos oEndereco { get; }

        public Classificacoes oClassificacao { get; private set; }

        public string cIdentificador { get; set; }
        public string cNome { get; set; }
        public string cRazaoSocial { get; set; }
        public string cEmailNfe { get; set; }
        public string cTelefone { get; set; }
        public string cCelular { get; set; }
        public DateTime? dDataNascimento { get; set; }
        public string cInscrEstadual { get; set; }
        public bool lContribuinte { get; set; }
        public string cInscrSuframa { get; set; }
        public string cVendedorRelacionado { get; set; }
        public string cApelido { get; set; }
        public string cNomeContato { get; set; }
        public bool lRepresentante { get; private set; }
        private double _oidSegmento;
        private double _oidVendedorRelacionado;

        public bool DefinirValor(int codigo)
        {
            var linha = Dados.Linhas("clientes").FirstOrDefault(c => (int)c["codigo"] == codigo);
            if (linha == null)
                return Recusar(string.Format("Cliente {0} não encontrado.", codigo));

            _linha = linha;
            cIdentificador = (string)linha["cgc"];
            cNome = (string)linha["nome"] ?? (string)linha["razsoc"];
            cRazaoSocial = (string)linha["razsoc"];
            cEmailNfe = (string)linha["email"];
            cTelefone = (string)linha["telefone"];
            cCelular = (string)linha["celular"];
            dDataNascimento = (DateTime?)linha["dataNascimento"];
            cInscrEstadual = (string)linha["inscricao_estadual"];
            lContribuinte = (bool?)linha["contribuinte"] ?? (cInscrEstadual != null && cInscrEstadual != "ISENTO");
            cInscrSuframa = (string)linha["inscricaoSuframa"];
            cVendedorRelacionado = (string)linha["vendedorRelacionado"];
            cApelido = (string)linha["sigla"];
            cNomeContato = (string)linha["contato"];
            lRepresentante = (bool?)linha["representante"] ?? false;
            _oidSegmento = (double?)linha["oidSegmento"] ?? 0;
            _oidVendedorRelacionado = (double?)linha["oidVendedorRelacionado"] ?? 0;
            oClassificacao = new Classificacoes(((JArray)linha["classificacoes"])?.Select(c => (int)c).ToList() ?? new List<int>());

            // The addresses saved here, else the one the row's own fields hold (its code is the client's).
            var enderecos = (JArray)linha["enderecos"] ?? new JArray(new JObject
            {
                ["oid"] = linha["oid"], ["endereco"] = linha["endereco"], ["numero"] = linha["numero"],
                ["complemento"] = linha["complemento"], ["referencia"] = linha["referencia"], ["bairro"] = linha["bairro"],
                ["cep"] = linha["cep"], ["oidCidade"] = Cidade((string)linha["cidade"], (string)linha["uf"])?["oid"]
            });
            oEndereco.Carregar(enderecos.OfType<JObject>());
            return true;
        }

        public bool DefinirSegmentoPorOID(double oid)
        {
            if (oid != 0 && Dados.Linhas("segmentos").All(s => (double)s["oid"] != oid))
                return Recusar(string.Format("Segmento {0} não encontrado.", oid));

            _oidSegmento = oid;
            return true;
        }

        /// <summary>Writes the client: a new one gets the next code of the database.</summary>
        public bool GravarAvulso()
        {
            if (string.IsNullOrWhiteSpace(cNome))
                return Recusar("Informe o nome do cliente.");

            if (string.IsNullOrWhiteSpace(cIdentificador))
                return Recusar("Informe o CPF/CNPJ do cliente.");

            var digitos = Digitos(cIdentificador);
            if (Dados.Linhas("clientes").Any(c => c != _linha && Digitos((string)c["cgc"]) == digitos))
                return Recusar(string.Format("Já existe um cliente com o CPF/CNPJ {0}.", cIdentificador));

            if (_linha == null)
            {
                var codigo = Dados.Linhas("clientes").Select(c => (int)c["codigo"]).DefaultIfEmpty(0).Max() + 1;
                _linha = new JObject { ["oid"] = codigo, ["codigo"] = codigo };
                Dados.Adicionar("clientes", _linha);
            }

            var principal = oEndereco.Gravar(ObterOID());
            var cidade = Dados.Linhas("cidades").FirstOrDefault(c => (int)c["oid"] == ((int?)principal?["oidCidade"] ?? 0));
            var campos = new JObject
            {
                ["razsoc"] = string.IsNullOrEmpty(cRazaoSocial) ? cNome : cRazaoSocial, ["nome"] = cNome, ["sigla"] = cApelido,
                ["tipoPessoa"] = digitos.Length > 11 ? "J" : "F", ["cgc"] = cIdentificador, ["inscricao_estadual"] = cInscrEstadual,
                ["contribuinte"] = lContribuinte, ["inscricaoSuframa"] = cInscrSuframa, ["email"] = cEmailNfe, ["telefone"] = cTelefone,
                ["celular"] = cCelular, ["dataNascimento"] = dDataNascimento, ["contato"] = cNomeContato,
                ["vendedorRelacionado"] = cVendedorRelacionado, ["oidSegmento"] = _oidSegmento,
                ["endereco"] = principal?["endereco"], ["numero"] = principal?["numero"], ["complemento"] = principal?["complemento"],
                ["referencia"] = principal?["referencia"], ["bairro"] = principal?["bairro"], ["cep"] = principal?["cep"],
                ["cidade"] = cidade?["nome"], ["uf"] = cidade?["uf"],
                ["enderecos"] = new JArray(oEndereco.Linhas), ["classificacoes"] = new JArray(oClassificacao.Itens)
            };

            lock (_linha)
                foreach (var campo in campos.Properties())
                    _linha[campo.Name] = campo.Value;

            oEndereco.Primeiro();
            return true;
        }

        public int ObterOID() => (int?)_linha?["oid"] ?? 0;

        public int ObterOid() => ObterOID();

        public string ObterNome() => cNome;

        public string ObterIdentificador() => cIdentificador;

        public double ObterOIDSegmento() => _oidSegmento;

        public double ObterOIDVendedorRelacionado() => _oidVendedorRelacionado;

        /// <summary>The client's addresses: a cursor, whose current address the members read and set.</summary>
        public class Enderecos : ObjetoFenix
        {
            private readonly ClienteOrcamento _cliente;
            private readonly List<JObject> _lista = new List<JObject>();
            private readonly Dictionary<JObject, Classificacoes> _classificacoes = new Dictionary<JObject, Classificacoes>();
            private int _atual = -1;

            internal Enderecos(ClienteOrcamento cliente)
            {
                _cliente = cliente;
            }

            private JObject Atual => _atual >= 0 && _atual < _lista.Count ? _lista[_atual] : throw Falha("Nenhum endereço posicionado.", "Endereco");

            internal IEnumerable<JObject> Linhas => _lista.Select(e => { var linha = (JObject)e.DeepClone(); linha["classificacoes"] = new JArray(_classificacoes[e].Itens); return linha; });

            internal void Carregar(IEnumerable<JObject> enderecos)
            {
                _lista.Clear();
                _classificacoes.Clear();
                foreach (var endereco in enderecos)
                {
                    var copia = (JObject)endereco.DeepClone();
                    _lista.Add(copia);
                    _classificacoes[copia] = new Classificacoes(((JArray)copia["classificacoes"])?.Select(c => (int)c).ToList() ?? new List<int>());
                }
                _atual = _lista.Count > 0 ? 0 : -1;
            }

            /// <summary>Gives the new addresses their codes (the first one the client's) and answers the main one.</summary>
            internal JObject Gravar(int oidCliente)
            {
                foreach (var endereco in _lista.Where(e => (int?)e["oid"] == 0))
                    endereco["oid"] = endereco == _lista[0] ? oidCliente : oidCliente * 100 + _lista.IndexOf(endereco);
                return _lista.FirstOrDefault();
            }

            public bool Adicionar()
            {
                var endereco = new JObject { ["oid"] = 0 };
                _lista.Add(endereco);
                _classificacoes[endereco] = new Classificacoes(new List<int>());
                _atual = _lista.Count - 1;
                return true;
            }

            public bool PosicionarNoOID(int oid)
            {
                var indice = _lista.FindIndex(e => (int?)e["oid"] == oid);
                if (indice < 0)
                    return Recusar(string.Format("Endereço {0} não encontrado.", oid));

                _atual = indice;
                return true;
            }

            public bool Primeiro()
            {
                _atual = _lista.Count > 0 ? 0 : -1;
                return _atual >= 0;
            }

            public bool Proximo()
            {
                if (_atual < 0 || _atual + 1 >= _lista.Count)
                    return false;

                _atual++;
                return true;
            }

            public bool DefinirCidadePeloOid(int oid)
            {
                if (_cliente.Dados.Linhas("cidades").All(c => (int)c["oid"] != oid))
                    return Recusar(string.Format("Cidade {0} não encontrada.", oid));

                Atual["oidCidade"] = oid;
                return true;
            }

            public Classificacoes oClassificacao => _classificacoes[Atual];

            public int ObterOIDEndereco() => (int?)Atual["oid"] ?? 0;
            public int ObterOIDCidade() => (int?)Atual["oidCidade"] ?? 0;
            public int ObterOidProvincia() => (int?)CidadeAtual?["oidEstado"] ?? 0;
            public string cCidade => (string)CidadeAtual?["nome"];
            public string cUF => (string)CidadeAtual?["uf"];
            public string cRua { get => (string)Atual["endereco"]; set => Atual["endereco"] = value; }
            public string cNumero { get => (string)Atual["numero"]; set => Atual["numero"] = value; }
            public string cComplemento { get => (string)Atual["complemento"]; set => Atual["complemento"] = value; }
            public string cReferencia { get => (string)Atual["referencia"]; set => Atual["referencia"] = value; }
            public string cBairro { get => (string)Atual["bairro"]; set => Atual["bairro"] = value; }
            public string cCep { get => (string)Atual["cep"]; set => Atual["cep"] = value; }

            private JObject CidadeAtual => _cliente.Dados.Linhas("cidades").FirstOrDefault(c => (int)c["oid"] == ObterOIDCidade());
        }

        /// <summary>Classifications (of an address or of the client): a list counted from 1, and a cursor.</summary>
        public class Classificacoes : ObjetoFenix
        {
            private readonly List<int> _itens;
            private int _atual = -1;

            internal Classificacoes(List<int> itens)
            {
                _itens = itens;
            }

            internal IEnumerable<int> Itens => _itens;

            public int ObterQuantidade() => _itens.Count;

            public Classificacao Obter(int indice) => new Classificacao { nrCategoria = _itens[indice - 1] };

            public bool Remover(int indice)
            {
                _itens.RemoveAt(indice - 1);
                return true;
            }

            public bool VerificarClassificacao(int categoria) => _itens.Contains(categoria);

            public bool Adicionar(int categoria)
            {
                _itens.Add(categoria);
                return true;
            }

            public bool Primeiro()
            {
                _atual = _itens.Count > 0 ? 0 : -1;
                return _atual >= 0;
            }

            public bool Proximo() => _atual >= 0 && ++_atual < _itens.Count;

            public Classificacao ObterNaPosicaoCorrente() => new Classificacao { nrCategoria = _itens[_atual] };
        }

        public class Classificacao : ObjetoFenix
        {
            public int nrCategoria { get; set; }
        }
    }
}
