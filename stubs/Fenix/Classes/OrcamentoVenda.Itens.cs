// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", its items beyond adding and pricing them: the IPI of an item (a rate on the
// item's value, or a value that gives the rate), the item's description (its product's, or one given
// for the quote), the line of the client's purchase order, the data for selling it to order (stock,
// reservations and purchase orders of its product, section "estoques", "pedidosCliente",
// "pedidosFornecedor", at the user's branch), its lots (section "lotes": the lots of its product at
// the quote's branch, reserved per item through oControleLote) and the quote's markup (prices against
// the products' costs, section "custosProduto", shown to a salesperson who manages others).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        /// <summary>The lots of the items; it keeps nothing itself (the reservations are the items').</summary>
        public ControleLote oControleLote => Filho(new ControleLote(this));

        /// <summary>The items whose product has lots at the quote's branch, with what each has reserved.</summary>
        public string ObterListaProdutosComLote()
        {
            return Listar(oItens.Lista.Select((item, i) => new { item, indice = i + 1 })
                .Where(x => oControleLote.Lotes(x.item).Any())
                .Select(x => new JObject
                {
                    ["idfilial"] = oFilial.ObterOID(), ["iditem"] = x.item.ObterIDObjeto(), ["idproduto"] = int.Parse(x.item.oProduto.ObterIdProduto()),
                    ["produto"] = x.item.oProduto.ObterDescricaoProduto(), ["item"] = x.indice, ["qtdepedido"] = x.item.nQuantidade, ["qtdereservalote"] = x.item.ReservasLote.Values.Sum()
                }));
        }

        /// <summary>
        /// Cost, price, markup (price over cost) and margin (profit over price, %) of each item and of the
        /// quote; only for the password of a salesperson who manages others.
        /// </summary>
        public string ObterMarkup(string senha)
        {
            var vendedores = Dados.Linhas("vendedores");
            if (!vendedores.Any(v => (string)v["senha"] == senha && vendedores.Any(o => (string)o["codigoGerente"] == (string)v["codigo"])))
            {
                Recusar("Senha inválida para consultar o markup.");
                return null;
            }

            var custos = Dados.Linhas("custosProduto");
            var produtos = oItens.Lista.Select((item, i) =>
            {
                var custo = (double?)custos.FirstOrDefault(c => (string)c["codpro"] == item.oProduto.ObterIdProduto())?["custo"] ?? 0;
                return new JObject
                {
                    ["codigoproduto"] = item.oProduto.ObterIdProduto(), ["iditem"] = i + 1, ["idobjeto"] = item.ObterIDObjeto(), ["descricao"] = item.oProduto.ObterDescricaoProduto(),
                    ["quantidade"] = item.nQuantidade, ["precoatual"] = item.nPreco, ["custoatual"] = custo,
                    ["markupatual"] = custo > 0 ? Math.Round(item.nPreco / custo, 2) : (double?)null, ["margemlucro"] = Math.Round((item.nPreco - custo) / item.nPreco * 100, 2)
                };
            }).ToList();

            var venda = Math.Round(produtos.Sum(p => (double)p["precoatual"] * (double)p["quantidade"]), 2);
            var custoTotal = Math.Round(produtos.Sum(p => (double)p["custoatual"] * (double)p["quantidade"]), 2);
            return new JObject
            {
                ["retorno1"] = new JArray(produtos),
                ["retorno2"] = new JObject
                {
                    ["CustoOrcamento"] = custoTotal, ["PrecoVendaLiquida"] = venda,
                    ["MarkupAtual"] = custoTotal > 0 ? Math.Round(venda / custoTotal, 2) : (double?)null, ["MargemLucro"] = venda > 0 ? Math.Round((venda - custoTotal) / venda * 100, 2) : 0
                }
            }.ToString(Formatting.None);
        }

        public partial class Item
        {
            private double _aliquotaIPI;

            /// <summary>The list of items the item is in.</summary>
            internal Itens Itens { get; set; }

            /// <summary>The quantity reserved of each lot (by the lot's id), through oControleLote.</summary>
            internal Dictionary<int, double> ReservasLote { get; } = new Dictionary<int, double>();

            public string ObterIdProduto(Produto produto) => produto.ObterIdProduto();

            public string ObterDescricaoProduto(Produto produto) => produto.ObterDescricaoProduto();

            /// <summary>
            /// The same item on another list (a quote imported): product (one sold out of stock on a blank
            /// item), colour, quantity, price, IPI, description, room and delivery type.
            /// </summary>
            internal void Duplicar(Itens itens)
            {
                Item copia;
                if (itens.Incluir(oProduto.ObterIdProduto(), _cor, out copia) != null && !(copia = itens.Adicionar()).DefinirProduto(oProduto.ObterIdProduto()))
                    return;

                copia.nQuantidade = nQuantidade;
                copia.nPreco = nPreco;
                copia._aliquotaIPI = _aliquotaIPI;
                copia.oProduto.Descricao = oProduto.Descricao;
                copia.cAmbiente = cAmbiente;
                copia.cTipoEntrega = cTipoEntrega;
                copia.lRatearOutrasDespesas = lRatearOutrasDespesas;
            }

            /// <summary>The IPI rate (%) on the item's value.</summary>
            public double nAliquotaIPI
            {
                get { return Math.Round(_aliquotaIPI, 2); }
                set { _aliquotaIPI = value < 0 ? 0 : value; }
            }

            /// <summary>The IPI of the item: a value given sets the rate it is of the item's value.</summary>
            public double nValorIPI
            {
                get { return Math.Round(ObterValorTotal() * _aliquotaIPI / 100, 2); }
                set { _aliquotaIPI = ObterValorTotal() > 0 && value > 0 ? value / ObterValorTotal() * 100 : 0; }
            }

            /// <summary>The line of the client's purchase order the item is on (0: none).</summary>
            public double nLinhaOrdemCompraCliente { get; set; }

            /// <summary>The item answers JSON only.</summary>
            public bool DefinirTipoRetornoDados(string tipoRetornoDados)
            {
                return string.IsNullOrEmpty(tipoRetornoDados) || string.Equals(tipoRetornoDados, "JSON", StringComparison.OrdinalIgnoreCase)
                    || Recusar(string.Format("Tipo de retorno de dados não suportado: {0}.", tipoRetornoDados));
            }

            /// <summary>
            /// To sell the item to order: its quantity, its product's stock, reserved and available at the
            /// user's branch, reserved by clients' orders there, the quantity on suppliers' orders and the
            /// days the last of these takes to arrive.
            /// </summary>
            public string ObterDadosParaEncomenda()
            {
                var codigo = oProduto.ObterIdProduto();
                var filial = Itens.FilialUsuario();
                var estoques = Itens.Linhas("estoques").Where(e => (string)e["codpro"] == codigo && (string)e["filial"] == filial).ToList();
                var estoque = estoques.Sum(e => (double)e["quant"]);
                var reservada = estoques.Sum(e => (double)e["qtdereserv"]);
                var compras = Itens.Linhas("pedidosFornecedor").Where(p => (string)p["codpro"] == codigo).OrderBy(p => (DateTime)p["dtpedido"]).ToList();

                return new JArray(new JObject
                {
                    ["Quantidade"] = nQuantidade, ["QuantidadeEstoque"] = estoque, ["QuantidadeReservada"] = reservada, ["QuantidadeDisponivel"] = estoque - reservada,
                    ["QuantidadeReservadaPedido"] = Itens.Linhas("pedidosCliente").Where(p => (string)p["codpro"] == codigo && (string)p["filial"] == filial).Sum(p => (double)p["naoentr"]),
                    ["QuantidadeDisponivelPedido"] = Math.Max(0, Math.Min(estoque - reservada, nQuantidade)),
                    ["QuantidadePedidosCompra"] = compras.Sum(p => (double)p["naoentr"]),
                    ["PrazoEntregaFornecedor"] = compras.Any() ? ((DateTime)compras.Last()["dtprevrec"] - (DateTime)compras.Last()["dtpedido"]).Days : 0
                }).ToString(Formatting.None);
            }
        }

        /// <summary>The IPI of the items.</summary>
        internal double ValorIPI() => Math.Round(oItens.Lista.Sum(i => i.nValorIPI), 2);

        public partial class Itens
        {
            internal IList<JObject> Linhas(string secao) => Dados.Linhas(secao);

            internal string FilialUsuario() => CtrClassConsultaProdutos.FilialDoUsuario(Dados, Sessao);
        }

        /// <summary>The item's product, and the description the item shows when one is given for the quote.</summary>
        public partial class Produto : ObjetoFenix
        {
            /// <summary>The description given, if any.</summary>
            internal string Descricao { get; set; }

            /// <summary>The description of a product sold out of stock.</summary>
            public bool DefinirNovaDescricao(string descricao) => Descrever(descricao);

            /// <summary>A description of the product for this quote only.</summary>
            public bool DefinirDescricaoTemporaria(string descricao) => Descrever(descricao);

            /// <summary>The description the item shows.</summary>
            public string ObterDescricao() => ObterDescricaoProduto();

            private bool Descrever(string descricao)
            {
                if (string.IsNullOrWhiteSpace(descricao))
                    return Recusar("Informe a descrição do produto.");

                Descricao = descricao.Trim();
                return true;
            }
        }

        /// <summary>
        /// The lots of the items' products at the quote's branch (section "lotes", blocked ones left out):
        /// available is the lot's quantity less what left it, what other orders reserved and what the
        /// quote's other items reserved.
        /// </summary>
        public class ControleLote : ObjetoNegocio
        {
            private readonly OrcamentoVenda _orcamento;

            internal ControleLote(OrcamentoVenda orcamento)
            {
                _orcamento = orcamento;
            }

            internal IEnumerable<JObject> Lotes(Item item)
            {
                return Dados.Linhas("lotes").Where(l => (string)l["codpro"] == item.oProduto.ObterIdProduto() && (string)l["filial"] == _orcamento.oFilial.ObterCodigo() && !(bool)l["bloqueado"]);
            }

            private double Disponivel(JObject lote, Item item)
            {
                var idLote = (int)lote["idlote"];
                var outrosItens = _orcamento.oItens.Lista.Where(i => i != item).Sum(i => i.ReservasLote.TryGetValue(idLote, out var q) ? q : 0);
                return (double)lote["quantidade"] - (double)lote["saida"] - (double)lote["reservada"] - outrosItens;
            }

            public string ObterListaLancamentoDeLote(int idItem)
            {
                var item = _orcamento.oItens.ObterPorId(idItem);
                if (item == null)
                    return Listar(new JObject[0]);

                return Listar(Lotes(item).Select(l => new JObject
                {
                    ["idlote"] = l["idlote"], ["loteinterno"] = l["loteinterno"], ["lote"] = l["lote"], ["datalote"] = l["datalote"], ["filial"] = l["filial"],
                    ["qtdedisponivel"] = Disponivel(l, item), ["quantreservada"] = item.ReservasLote.TryGetValue((int)l["idlote"], out var q) ? q : 0
                }));
            }

            public double ObterTotalJaReservado(int idItem) => _orcamento.oItens.ObterPorId(idItem)?.ReservasLote.Values.Sum() ?? 0;

            /// <summary>Reserves a quantity of a lot for an item (0 drops the lot's reservation), within the lot's available and the item's quantity.</summary>
            public bool ReservarLote(int idItem, int idLote, double quantidade)
            {
                var item = _orcamento.oItens.ObterPorId(idItem);
                if (item == null)
                    return Recusar(string.Format("Item {0} não encontrado no orçamento.", idItem));

                var lote = Lotes(item).FirstOrDefault(l => (int)l["idlote"] == idLote);
                if (lote == null)
                    return Recusar(string.Format("Lote {0} não disponível para o produto {1}.", idLote, item.oProduto.ObterIdProduto()));

                if (quantidade < 0 || quantidade > Disponivel(lote, item))
                    return Recusar(string.Format(CultureInfo.InvariantCulture, "Quantidade indisponível no lote {0}: {1:0.##}.", lote["lote"], Disponivel(lote, item)));

                if (item.ReservasLote.Where(r => r.Key != idLote).Sum(r => r.Value) + quantidade > item.nQuantidade)
                    return Recusar("A quantidade reservada em lotes excede a quantidade do item.");

                item.ReservasLote.Remove(idLote);
                if (quantidade > 0)
                    item.ReservasLote[idLote] = quantidade;
                return true;
            }
        }
    }
}
