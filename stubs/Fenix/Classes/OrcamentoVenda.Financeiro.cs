// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", the editing of its instalments: the instalments the quote computes (from its
// payment method or plan) become objects to edit on the first change (an instalment inserted, changed
// or removed) and stay as edited until what they were computed from changes (the method, the
// document type, the plan and its choices, a new generation of the plan's instalments, or the total
// when lRecalcularParcelas), or GerarParcelas computes them again. Besides: the accounts that may
// carry an instalment (section "contasPortadoras") and the document types an instalment may take
// (those of the payment method, cash or term as the quote's filter asks).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        /// <summary>The fields of the quote's filters (AdicionarFiltro).</summary>
        public CamposOrcamento oENum { get; } = new CamposOrcamento();

        /// <summary>The fields of the quote's filters.</summary>
        public class CamposOrcamento
        {
            /// <summary>Cash ("VISTA") or term ("PRAZO") document types.</summary>
            public string Enum_VistaPrazo() => "VistaPrazo";
        }

        public partial class Parcelamento
        {
            private List<ParcelaOrcamento> _editadas;
            private string _baseEditadas;
            private double _totalEditadas;

            internal OrcamentoVenda Orcamento => _orcamento;

            /// <summary>Whether edited instalments give way to new ones when the quote's total changes.</summary>
            public bool lRecalcularParcelas { get; set; } = true;

            /// <summary>The document types an instalment may take.</summary>
            public TipoDeDocumentoEdicao oTipoDeDocumentoEdicao => Filho(new TipoDeDocumentoEdicao(this));

            public int ObterQuantidade() => Parcelas().Count;

            /// <summary>The instalment at a position (from 1).</summary>
            public ParcelaOrcamento Obter(int indice) => indice >= 1 && indice <= Editaveis().Count ? Editaveis()[indice - 1] : null;

            public ParcelaOrcamento ObterPorId(int codigo) => Editaveis().FirstOrDefault(p => p.Codigo == codigo);

            /// <summary>
            /// Adds an instalment (tipo: TipoParcela's code, 0 cash, 1 down payment, 2 term). A refused one
            /// (LogUsuario) is answered all the same, on no list: its caller goes on setting its fields.
            /// </summary>
            public ParcelaOrcamento InserirParcela(DateTime? vencimento, double valor, int idTipoDocumento, string tipo)
            {
                if (valor <= 0)
                {
                    Recusar("O valor da parcela deve ser maior que zero.");
                    return new ParcelaOrcamento(this, 0);
                }

                if (!Dados.Linhas("tiposDocumento").Any(t => (int)t["oid"] == idTipoDocumento))
                {
                    Recusar(string.Format("Tipo de documento {0} não encontrado.", idTipoDocumento));
                    return new ParcelaOrcamento(this, 0);
                }

                var parcelas = Editaveis();
                var parcela = new ParcelaOrcamento(this, parcelas.Select(p => p.Codigo).DefaultIfEmpty().Max() + 1)
                {
                    dDataVencimento = vencimento, nValorParcela = valor, nOIDTipoDocumento = idTipoDocumento, cTipoParcela = tipo
                };
                parcelas.Add(parcela);
                return parcela;
            }

            public bool RemoverPorID(int codigo)
            {
                return Editaveis().RemoveAll(p => p.Codigo == codigo) > 0 || Recusar(string.Format("Parcela {0} não encontrada no orçamento.", codigo));
            }

            public string ObterListaContasPortadoras() => Listar(Dados.Linhas("contasPortadoras"));

            /// <summary>The same instalments on the copy of the quote that Gravar keeps.</summary>
            internal Parcelamento Copia(OrcamentoVenda orcamento)
            {
                var copia = (Parcelamento)MemberwiseClone();
                copia._orcamento = orcamento;
                copia._editadas = _editadas?.Select(p => p.Copia(copia)).ToList();
                return copia;
            }

            /// <summary>The edited instalments as the quote lists them; null while the instalments follow the quote.</summary>
            private List<JObject> ParcelasEditadas()
            {
                if (_editadas != null && (Base() != _baseEditadas || lRecalcularParcelas && _orcamento.ValorTotal() != _totalEditadas))
                    _editadas = null;

                return _editadas?.Select((p, i) => p.Linha(i + 1, Dados.Linhas("tiposDocumento"))).ToList();
            }

            /// <summary>The instalments as objects to edit: those the quote computes, kept from the first edit on.</summary>
            private List<ParcelaOrcamento> Editaveis()
            {
                if (ParcelasEditadas() == null)
                {
                    _editadas = Parcelas().Select(l => new ParcelaOrcamento(this, (int)l["Codigo"])
                    {
                        dDataVencimento = Data(l["Vencimento"]), nValorParcela = (double)l["Valor"], nOIDTipoDocumento = (int)l["IdTipoDocumento"], cTipoParcela = (string)l["Tipo"]
                    }).ToList();
                    _baseEditadas = Base();
                    _totalEditadas = _orcamento.ValorTotal();
                }

                return _editadas;
            }

            /// <summary>What the computed instalments come from, besides the total.</summary>
            private string Base()
            {
                var c = oControlePlanodePagamento;
                return string.Join("|", oFormaDePagamento.ObterOID(), oTipoDeDocumento.ObterOID(), lUsarPlanoDePagamento, c.oPlanoDePagamento.Linha?["oid"], c.oParcelaPlano.Linha?["oid"],
                    c.oCarenciaParcela.Linha?["oid"], c.lTemEntrada, c.nValorParcelaEntrada, c.oTipoDeDocumentoEntrada.ObterOID(), c.Geracoes);
            }
        }

        /// <summary>An instalment being edited, with the bank data of its document.</summary>
        public class ParcelaOrcamento : ObjetoFenix
        {
            private Parcelamento _parcelamento;

            internal ParcelaOrcamento(Parcelamento parcelamento, int codigo)
            {
                _parcelamento = parcelamento;
                Codigo = codigo;
            }

            internal int Codigo { get; }

            public DateTime? dDataVencimento { get; set; }
            public double nValorParcela { get; set; }
            public int nOIDTipoDocumento { get; set; }
            public string cTipoParcela { get; set; }
            public string cNumeroDocumento { get; set; }
            public bool lEntregarDocPagtoNaEntregaMercadoria { get; set; }
            public string cCodigoCMC7 { get; set; }
            public string cNumeroBanco { get; set; }
            public string cNumeroAgencia { get; set; }
            public string cNumeroConta { get; set; }
            public int nContaPortadora { get; set; }
            public int nQtdeParcelasCartao { get; set; }

            /// <summary>The instalments of the payment plan's financing: those of the quote, when it uses a plan.</summary>
            public Parcelamento oParcelasFinanciamento => _parcelamento.lUsarPlanoDePagamento ? _parcelamento : null;

            internal ParcelaOrcamento Copia(Parcelamento parcelamento)
            {
                var copia = (ParcelaOrcamento)MemberwiseClone();
                copia._parcelamento = parcelamento;
                return copia;
            }

            internal JObject Linha(int indice, IList<JObject> tiposDocumento)
            {
                return new JObject
                {
                    ["Codigo"] = Codigo, ["Index"] = indice, ["Tipo"] = int.Parse(cTipoParcela), ["IdTipoDocumento"] = nOIDTipoDocumento,
                    ["Documento"] = tiposDocumento.FirstOrDefault(t => (int)t["oid"] == nOIDTipoDocumento)?["documen"],
                    ["Valor"] = nValorParcela, ["Vencimento"] = dDataVencimento?.ToString(FormatoData, CultureInfo.InvariantCulture),
                    ["NumeroDocumento"] = cNumeroDocumento, ["EntregarDocumentoPagamentoNaEntrega"] = lEntregarDocPagtoNaEntregaMercadoria, ["CodigoCMC7"] = cCodigoCMC7,
                    ["NumeroBanco"] = cNumeroBanco, ["NumeroAgencia"] = cNumeroAgencia, ["NumeroConta"] = cNumeroConta,
                    ["ContaPortadora"] = nContaPortadora == 0 ? (int?)null : nContaPortadora, ["QuantidadeParcelasCartao"] = nQtdeParcelasCartao
                };
            }
        }

        /// <summary>
        /// The document types an instalment may take: those of the quote's payment method (all without
        /// one), cash (TipoParcela 0 or 1) or term (2) as the quote's filter VistaPrazo asks; the filter
        /// serves one list.
        /// </summary>
        public class TipoDeDocumentoEdicao : ObjetoNegocio
        {
            private readonly Parcelamento _parcelamento;

            internal TipoDeDocumentoEdicao(Parcelamento parcelamento)
            {
                _parcelamento = parcelamento;
            }

            public string BuscarLista()
            {
                var filtros = _parcelamento.Orcamento.Filtros;
                filtros.TryGetValue("VistaPrazo", out var vistaPrazo);
                filtros.Remove("VistaPrazo");

                var tipos = _parcelamento.oFormaDePagamento.Linha?["tiposDocumento"].Values<int>().ToList();
                return Listar(Dados.Linhas("tiposDocumento").Where(t =>
                    (tipos == null || tipos.Contains((int)t["oid"]))
                    && (string.IsNullOrEmpty(vistaPrazo) || (vistaPrazo == "PRAZO") == ((int)t["tipoparcela"] == 2))));
            }
        }
    }
}
