// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", its delivery: the carrier and the redispatch carrier (section "transportadoras",
// the redispatch ones marked "redespacho"), the freight type, the delivery route of the client's city
// (section "roteirosEntrega"), and the loads: each item goes in a load (cCarga, "1" until another is
// given) with a delivery type for the dispatch (cTipoEntregaExpedicao, the item's own until another is
// given); a load weighs its items (section "pesosProdutos", kg per unit) and carries a freight value
// and ticket (oFrete.DefinirValorCarga, DefinirTicketCarga), which the quote's freight adds.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        #region Transporte

        private Transportadora _transportadora;
        private Transportadora _transportadoraRedespacho;

        public Transportadora oTransportadora => _transportadora ?? (_transportadora = Filho(new Transportadora(false)));

        public Transportadora oTransportadoraRedespacho => _transportadoraRedespacho ?? (_transportadoraRedespacho = Filho(new Transportadora(true)));

        /// <summary>The carriers that may fill the carrier given (the quote's oTransportadora or oTransportadoraRedespacho).</summary>
        public string BuscarLista(Transportadora transportadora) => transportadora.BuscarLista();

        /// <summary>The items with their load and delivery types.</summary>
        public string ObterListaCargaPorTipoEntrega()
        {
            return Listar(oItens.Lista.Select(i => new JObject
            {
                ["carga"] = i.cCarga, ["codigo"] = i.oProduto.ObterIdProduto(), ["idobjetoitem"] = i.ObterIDObjeto(), ["descricao"] = i.oProduto.ObterDescricaoProduto(),
                ["quantidade"] = i.nQuantidade, ["pesototal"] = Peso(i), ["entrega"] = i.cTipoEntrega, ["tipoentrega"] = i.cTipoEntregaExpedicao
            }));
        }

        /// <summary>The item's weight in kg (0 for a product without one).</summary>
        internal double Peso(Item item)
        {
            var peso = Dados.Linhas("pesosProdutos").FirstOrDefault(p => (string)p["codpro"] == item.oProduto.ObterIdProduto());
            return Math.Round(((double?)peso?["peso"] ?? 0) * item.nQuantidade, 3);
        }

        /// <summary>A new quote (LimparPropriedades) has none of the parts of this file, of OrcamentoVenda.Desconto.cs and of OrcamentoVenda.Participantes.cs.</summary>
        private void LimparEntregaEParticipantes()
        {
            ValorDesconto = _valorAcrescimoFinanceiro = _valorSeguro = 0;
            _transportadora = _transportadoraRedespacho = null;
            _clienteAutorizado = null;
            _indicador = null;
            _outrosVendedores = null;
        }

        /// <summary>A saved quote (Buscar) brings them back.</summary>
        private void CarregarEntregaEParticipantes(OrcamentoVenda gravado)
        {
            ValorDesconto = gravado.ValorDesconto;
            _valorAcrescimoFinanceiro = gravado._valorAcrescimoFinanceiro;
            _valorSeguro = gravado._valorSeguro;
            _transportadora = gravado._transportadora;
            _transportadoraRedespacho = gravado._transportadoraRedespacho;
            _clienteAutorizado = gravado._clienteAutorizado;
            _indicador = gravado._indicador;
            _outrosVendedores = gravado._outrosVendedores;
        }

        #endregion

        /// <summary>A carrier of the quote (the redispatch one only takes carriers marked "redespacho").</summary>
        public partial class Transportadora : ObjetoNegocio
        {
            private readonly bool _redespacho;
            private JObject _transportadora;

            internal Transportadora(bool redespacho)
            {
                _redespacho = redespacho;
            }

            private IEnumerable<JObject> Transportadoras => Dados.Linhas("transportadoras").Where(t => !_redespacho || (bool)t["redespacho"]);

            internal string BuscarLista() => Listar(Transportadoras.Select(t => new JObject { ["codigo"] = t["codigo"], ["nome"] = t["nome"] }));

            /// <summary>The carrier of the code; none when no code is given.</summary>
            public bool DefinirValor(string codigo)
            {
                if (string.IsNullOrEmpty(codigo))
                {
                    _transportadora = null;
                    return true;
                }

                var transportadora = Transportadoras.FirstOrDefault(t => (string)t["codigo"] == codigo);
                if (transportadora == null)
                    return Recusar(string.Format("Transportadora {0} não encontrada{1}.", codigo, _redespacho ? " entre as de redespacho" : ""));

                _transportadora = transportadora;
                return true;
            }

            public string ObterCodigo() => (string)_transportadora?["codigo"];

            public string ObterNome() => (string)_transportadora?["nome"];
        }

        public partial class Frete
        {
            private readonly Dictionary<string, JObject> _cargas = new Dictionary<string, JObject>();
            private string _tipo;

            /// <summary>The quote whose items make the loads (the one that read oFrete).</summary>
            internal OrcamentoVenda Orcamento { get; set; }

            /// <summary>TipoFrete: "1" sender, "2" receiver, "3" third party, "9" none; "0" leaves it to the value.</summary>
            public bool DefinirTipo(string tipo)
            {
                _tipo = tipo == "0" ? null : tipo;
                return true;
            }

            /// <summary>The freight of the loads the items make.</summary>
            internal double ValorCargas() => Cargas().Sum(c => (double?)Carga(c.Key)["valor"] ?? 0);

            /// <summary>The freight and the loads'.</summary>
            internal double ValorTotal() => Math.Round(ValorFrete + ValorCargas(), 2);

            private IEnumerable<IGrouping<string, Item>> Cargas() => Orcamento.oItens.Lista.GroupBy(i => i.cCarga).OrderBy(c => c.Key);

            private JObject Carga(string carga) => _cargas.ContainsKey(carga) ? _cargas[carga] : (_cargas[carga] = new JObject());

            public string ObterListaFretePorCarga()
            {
                return Listar(Cargas().Select(c => new JObject
                {
                    ["carga"] = c.Key, ["pesototal"] = c.Sum(i => Orcamento.Peso(i)), ["tipoentrega"] = c.First().cTipoEntregaExpedicao,
                    ["ticket"] = Carga(c.Key)["ticket"], ["valor"] = (double?)Carga(c.Key)["valor"] ?? 0
                }));
            }

            public bool DefinirValorCarga(string carga, double valor)
            {
                if (valor < 0)
                    return Recusar("O valor do frete não pode ser negativo.");

                return Definir(carga, "valor", valor);
            }

            public bool DefinirTicketCarga(string carga, string ticket) => Definir(carga, "ticket", ticket);

            public double ObterValorCarga(string carga) => (double?)Carga(carga)["valor"] ?? 0;

            public string ObterTicketCarga(string carga) => (string)Carga(carga)["ticket"];

            private bool Definir(string carga, string campo, JToken valor)
            {
                if (Cargas().All(c => c.Key != carga))
                    return Recusar(string.Format("Carga {0} não encontrada no orçamento.", carga));

                Carga(carga)[campo] = valor;
                return true;
            }
        }

        public partial class Endereco
        {
            private string _roteiro;

            /// <summary>The delivery routes of the client's city.</summary>
            public string ObterListaRoteiroEntrega() => Listar(Roteiros().Select(r => new JObject { ["codigo"] = r["codigo"], ["roteiro"] = r["roteiro"] }));

            private IEnumerable<JObject> Roteiros()
            {
                var c = _orcamento.oCliente.Linha;
                return Dados.Linhas("roteirosEntrega").Where(r => c != null && (string)r["cidade"] == (string)c["cidade"] && (string)r["uf"] == (string)c["uf"]);
            }

            public bool DefinirRoteiroEntrega(string codigo)
            {
                if (Roteiros().All(r => (string)r["codigo"] != codigo))
                    return Recusar(string.Format("Roteiro de entrega {0} não atende a cidade do cliente.", codigo));

                _roteiro = codigo;
                return true;
            }
        }

        public partial class Itens
        {
            public Item ObterPorID(int idObjeto) => ObterPorId(idObjeto);
        }

        public partial class Item
        {
            private string _carga;
            private string _tipoEntregaExpedicao;

            /// <summary>The load the item goes in ("1" until another is given).</summary>
            public string cCarga
            {
                get { return string.IsNullOrEmpty(_carga) ? "1" : _carga; }
                set { _carga = value; }
            }

            /// <summary>The delivery type of the item's dispatch (its own delivery type until another is given).</summary>
            public string cTipoEntregaExpedicao
            {
                get { return _tipoEntregaExpedicao ?? cTipoEntrega; }
                set { _tipoEntregaExpedicao = value; }
            }
        }
    }
}
