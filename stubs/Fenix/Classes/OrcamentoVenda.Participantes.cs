// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", the people on the quote besides its client: the person the client authorised to
// buy for it (section "autorizados", named by code or by their password), the referrer who earns a
// commission on the goods less the discount (section "indicadores", each related to some clients),
// and other salespeople who share the sale (oOutroVendedorLista, with the password of the quote's
// salesperson), listed with it in vendedores.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        #region Participantes

        private ClienteAutorizado _clienteAutorizado;
        private Indicador _indicador;
        private OutroVendedorLista _outrosVendedores;

        // These parts read the quote that holds them (its client, its total, its salesperson): a saved
        // quote's parts go to the quote that loads it (Buscar), so each is bound to the quote that reads it.

        public ClienteAutorizado oClienteAutorizado
        {
            get
            {
                _clienteAutorizado = _clienteAutorizado ?? Filho(new ClienteAutorizado());
                _clienteAutorizado.Orcamento = this;
                return _clienteAutorizado;
            }
        }

        public Indicador oIndicador
        {
            get
            {
                _indicador = _indicador ?? Filho(new Indicador());
                _indicador.Orcamento = this;
                return _indicador;
            }
        }

        public OutroVendedorLista oOutroVendedorLista
        {
            get
            {
                _outrosVendedores = _outrosVendedores ?? Filho(new OutroVendedorLista());
                _outrosVendedores.Orcamento = this;
                return _outrosVendedores;
            }
        }

        /// <summary>The quote's salesperson and the others, as GalraRo.Venda.Repositorios.Orcamento reads them (vendedores.Count, vendedores[i]).</summary>
        public VendedoresOrcamento vendedores => new VendedoresOrcamento(Vendedores());

        private IEnumerable<Vendedor> Vendedores() => oVendedor.ObterCodigo() == null ? oOutroVendedorLista.Lista : new[] { oVendedor }.Concat(oOutroVendedorLista.Lista);

        #endregion

        /// <summary>The person the quote's client authorised to buy for it, with a note.</summary>
        public partial class ClienteAutorizado : ObjetoNegocio
        {
            private JObject _autorizado;
            private string _observacao;

            internal OrcamentoVenda Orcamento { get; set; }

            /// <summary>The person chosen, as GalraRo.Venda.Repositorios.Orcamento reads it (oClienteAutorizado.oClienteAutorizado): this object, which holds them.</summary>
            public ClienteAutorizado oClienteAutorizado => this;

            private IEnumerable<JObject> Autorizados => Dados.Linhas("autorizados").Where(a => (int)a["cliente"] == Orcamento.oCliente.ObterOID());

            /// <summary>The client's authorised people whose name has the text given (all when none is).</summary>
            public string ObterLista(string nome)
            {
                return Listar(Autorizados.Where(a => Contem((string)a["nome"], nome)).Select(a => new JObject
                {
                    ["oid"] = a["oid"], ["nome"] = a["nome"], ["CpfCnpj"] = a["cpf"]
                }));
            }

            public bool DefinirAutorizado(int codigo) => Escolher(Autorizados.FirstOrDefault(a => (int)a["oid"] == codigo), string.Format("Autorizado {0} não encontrado entre os do cliente.", codigo));

            /// <summary>The client's authorised person of this password.</summary>
            public bool Autorizar(string senha) => Escolher(Autorizados.FirstOrDefault(a => (string)a["senha"] == senha), "Senha do autorizado inválida.");

            private bool Escolher(JObject autorizado, string recusa)
            {
                if (autorizado == null)
                    return Recusar(recusa);

                _autorizado = autorizado;
                return true;
            }

            public bool DefinirObservacao(string observacao)
            {
                _observacao = observacao;
                return true;
            }

            public string ObterNome() => (string)_autorizado?["nome"];

            public string ObterObservacao() => _autorizado == null ? null : _observacao;

            public bool LimparPropriedades()
            {
                _autorizado = null;
                _observacao = null;
                return true;
            }
        }

        /// <summary>The quote's referrer, the commission they earn and how it is paid.</summary>
        public partial class Indicador : ObjetoNegocio
        {
            private JObject _indicador;
            private bool _pagarComissaoNoCaixa;
            private string _tipoEnderecoFaturamento = "2";

            internal OrcamentoVenda Orcamento { get; set; }

            /// <summary>The referrers (all, or those related to the quote's client) whose name has the text given.</summary>
            public string ObterLista(bool todos, string nome)
            {
                var cliente = Orcamento.oCliente.ObterOID();
                return Listar(Dados.Linhas("indicadores")
                    .Where(i => (todos || i["clientes"].Values<int>().Contains(cliente)) && Contem((string)i["nome"], nome))
                    .Select(i => new JObject { ["Codigo"] = i["oid"], ["Oid"] = i["oid"], ["Nome"] = i["nome"] }));
            }

            public bool DefinirValor(int codigo)
            {
                var indicador = Dados.Linhas("indicadores").FirstOrDefault(i => (int)i["oid"] == codigo);
                if (indicador == null)
                    return Recusar(string.Format("Indicador {0} não encontrado.", codigo));

                _indicador = indicador;
                return true;
            }

            public bool DefinirPagarComissaoNoCaixa(bool pagar)
            {
                _pagarComissaoNoCaixa = pagar;
                return true;
            }

            /// <summary>"1": the invoice goes to the referrer's address; "2": to the client's.</summary>
            public bool DefinirTipoEnderecoFaturamento(string tipo)
            {
                _tipoEnderecoFaturamento = tipo;
                return true;
            }

            public int ObterOID() => (int?)_indicador?["oid"] ?? 0;

            public string ObterNome() => (string)_indicador?["nome"];

            /// <summary>The name of the referrer of a code.</summary>
            public string ObterNome(int codigo) => (string)Dados.Linhas("indicadores").FirstOrDefault(i => (int)i["oid"] == codigo)?["nome"];

            /// <summary>The goods less the discount.</summary>
            public double ObterBaseCalculoComissao() => _indicador == null ? 0 : Math.Round(Orcamento.ValorMercadorias() - Orcamento.ValorDesconto, 2);

            public double ObterValorComissao() => _indicador == null ? 0 : Math.Round(ObterBaseCalculoComissao() * (double)_indicador["percentualComissao"] / 100, 2);

            public string ObterTipoEnderecoFaturamento() => _tipoEnderecoFaturamento;

            public bool ObterPagarComissaoNoCaixa() => _pagarComissaoNoCaixa;

            public bool Remover()
            {
                _indicador = null;
                _pagarComissaoNoCaixa = false;
                _tipoEnderecoFaturamento = "2";
                return true;
            }
        }

        /// <summary>The other salespeople of the quote, added and removed with the password of the quote's salesperson.</summary>
        public partial class OutroVendedorLista : ObjetoNegocio
        {
            internal OrcamentoVenda Orcamento { get; set; }

            internal List<Vendedor> Lista { get; } = new List<Vendedor>();

            public bool Adicionar(string codigo, string senha)
            {
                if (!SenhaDoVendedor(senha))
                    return false;

                if (codigo == Orcamento.oVendedor.ObterCodigo() || Lista.Any(v => v.ObterCodigo() == codigo))
                    return Recusar(string.Format("O vendedor {0} já está no orçamento.", codigo));

                var vendedor = Filho(new Vendedor());
                if (!vendedor.DefinirValor(codigo))
                    return Recusar(vendedor.LogUsuario);

                Lista.Add(vendedor);
                return true;
            }

            public bool Remover(string codigo, string senha)
            {
                if (!SenhaDoVendedor(senha))
                    return false;

                return Lista.RemoveAll(v => v.ObterCodigo() == codigo) > 0 || Recusar(string.Format("O vendedor {0} não está entre os outros vendedores do orçamento.", codigo));
            }

            private bool SenhaDoVendedor(string senha)
            {
                var codigo = Orcamento.oVendedor.ObterCodigo();
                return Dados.Linhas("vendedores").Any(v => (string)v["codigo"] == codigo && (string)v["senha"] == senha) || Recusar("Senha do vendedor do orçamento inválida.");
            }
        }

        /// <summary>The quote's salespeople, by position from 0.</summary>
        public partial class VendedoresOrcamento : ObjetoFenix
        {
            private readonly List<VendedorDoOrcamento> _vendedores;

            internal VendedoresOrcamento(IEnumerable<Vendedor> vendedores)
            {
                _vendedores = vendedores.Select(v => new VendedorDoOrcamento(v)).ToList();
            }

            public int Count => _vendedores.Count;

            public VendedorDoOrcamento this[int indice] => _vendedores[indice];
        }

        /// <summary>A salesperson of the quote and their last order, as GalraRo.Venda.Repositorios.Orcamento reads them (oVendedor.Codigo, oPedidoDoUltimoOrcamento.Filial.Codigo).</summary>
        public partial class VendedorDoOrcamento : ObjetoFenix
        {
            internal VendedorDoOrcamento(Vendedor vendedor)
            {
                oVendedor = new JObject { ["Codigo"] = vendedor.ObterCodigo(), ["Nome"] = vendedor.ObterNome() };
                oPedidoDoUltimoOrcamento = new JObject { ["Codigo"] = vendedor.ObterUltimoPedido(), ["Filial"] = new JObject { ["Codigo"] = vendedor.ObterFilialUltimoPedido() } };
            }

            public JObject oVendedor { get; }

            public JObject oPedidoDoUltimoOrcamento { get; }
        }
    }
}
