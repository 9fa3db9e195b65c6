/*
 * Describes a whole quote as one flat object for reading: customer, branch, payment plan, document
 * type and payment method data, the items, totals, delivery details, salespeople and status flags.
 * Fields with a Map attribute take their value from the named path on a source object, while the
 * rest are set directly by whatever fills the contract. It holds no logic, so totals, flags and
 * descriptions are not checked against each other here.
 */
using GalraRo.Venda.Contratos.Orcamento.Cliente;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Vendedor.Contratos;
using System;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// Full quote view; Map attributes flatten nested Cliente, Filial and Parcelamento paths into
    /// flat fields.
    /// </summary>
    public class OrcamentoContract : ContractBase
    {
        public int AreaVenda { get; set; }
        public AutorizadoContract Autorizado { get; set; }
        [Map("Cliente.Bairro")]
        public string Bairro { get; set; }
        [Map("Cliente.Cep")]
        public string Cep { get; set; }
        [Map("Cliente.Cidade")]
        public string Cidade { get; set; }
        /// <summary>
        /// CidadeUFCliente comes from Cliente.CidadeUF, while Uf further down comes from
        /// Cliente.SiglaUf, so the two state fields can be filled from different source values.
        /// </summary>
        [Map("Cliente.CidadeUF")]
        public string CidadeUFCliente { get; set; }
        /// <summary>
        /// Mapped from Filial.Identificador, so it holds the branch's identifier, which this field
        /// treats as its CNPJ.
        /// </summary>
        [Map("Filial.Identificador")]
        public string CnpjFilial { get; set; }
        /// <summary>
        /// Codigo is one of several identifiers on the quote, next to Identificador,
        /// IdentificadorOrcamento, the nullable Numero and CodigoDAV; nothing here ties them
        /// together.
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// The payment plan fields are spread over the class, each pulling one member of
        /// Parcelamento, with DocumentoPlanoPagamento going one level deeper for its Codigo and
        /// Nome.
        /// </summary>
        [Map("Parcelamento.CodigoCarencia")]
        public int CodigoCarenciaPlanoPagamento { get; set; }
        [Map("Cliente.Codigo")]
        public int CodigoCliente { get; set; }
        public string CodigoDAV { get; set; }
        [Map("Parcelamento.CodigoDocumentoEntrada")]
        public int CodigoDocumentoEntrada { get; set; }
        [Map("Parcelamento.DocumentoPlanoPagamento.Codigo")]
        public int CodigoDocumentoPlanoPagamento { get; set; }
        /// <summary>
        /// CodigoFormaPagamento carries no Map attribute, whereas NomeFormaPagamento is mapped from
        /// FormaPagamento.Nome, so code and name are filled by different routes.
        /// </summary>
        public int CodigoFormaPagamento { get; set; }
        [Map("Parcelamento.CodigoParcela")]
        public int CodigoParcelaPlanoPagamento { get; set; }
        [Map("Parcelamento.CodigoPlanoPagamento")]
        public int CodigoPlanoPagamento { get; set; }
        /// <summary>
        /// Nullable, matching the optional CodigoTipoDocumento of CriarOrcamentoContract; the
        /// matching description is mapped separately from TipoDocumento.Descricao.
        /// </summary>
        public int? CodigoTipoDocumento { get; set; }
        [Map("Cliente.CpfCnpj")]
        public string CpfCnpjCliente { get; set; }
        /// <summary>
        /// The delivery and validity dates are nullable, so a quote can carry none of them.
        /// </summary>
        public DateTime? DataMarcadaEntrega { get; set; }
        public DateTime? DataPrevisaoEntrega { get; set; }
        public DateTime? DataValidade { get; set; }
        public Double DescontoAcumulado { get; set; }
        [Map("Parcelamento.DescricaoPlanoPagamento")]
        public string DescricaoPlanoPagamento { get; set; }
        public string DescricaoSituacao { get; set; }
        [Map("TipoDocumento.Descricao")]
        public string DescricaoTipoDocumento { get; set; }
        public string DescricaoTurnoEntrega { get; set; }
        [Map("Parcelamento.DiasCarencia")]
        public int DiasCarenciaPlanoPagamento { get; set; }
        [Map("Cliente.Endereco")]
        public string Endereco { get; set; }
        public IList<EnderecoContract> Enderecos { get; set; }
        public bool EntregaPosterior { get; set; }
        [Map("Filial.Nome")]
        public string FilialOrcamento { get; set; }
        /// <summary>
        /// Mapped as a string from Filial.Codigo, while CriarOrcamentoContract names the branch
        /// through the int OidFilial.
        /// </summary>
        [Map("Filial.Codigo")]
        public string CodigoFilialOrcamento { get; set; }
        public string FinalidadeVenda { get; set; }
        /// <summary>
        /// Guid key, separate from both the numeric Numero and the string IdentificadorOrcamento.
        /// </summary>
        public Guid Identificador { get; set; }
        public String IdentificadorOrcamento { get; set; }
        public IList<TipoInconsistenciaContract> Inconsistencias { get; set; }
        public IndicadorOrcamentoContract Indicador { get; set; }
        public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }
        public String MotivoLiberacaoPendencia { get; set; }
        /// <summary>
        /// When no customer is set, the name falls back to "CONSUMIDOR FINAL".
        /// </summary>
        [Map("Cliente.Nome", DefaultValue = "CONSUMIDOR FINAL")]
        public string NomeCliente { get; set; }
        [Map("Parcelamento.NomeDocumentoEntrada")]
        public string NomeDocumentoEntrada { get; set; }
        [Map("Parcelamento.DocumentoPlanoPagamento.Nome")]
        public string NomeDocumentoPlanoPagamento { get; set; }
        [Map("FormaPagamento.Nome")]
        public string NomeFormaPagamento { get; set; }
        /// <summary>
        /// Unlike the int Codigo, Numero is nullable, so a quote can exist without a number.
        /// </summary>
        public Nullable<int> Numero { get; set; }
        public bool ObrigatorioInformarMotivoLiberacaoPendencias { get; set; }
        /// <summary>
        /// Parcelas comes from the payment plan, while ParcelasFormaPagamento is filled separately
        /// and not mapped.
        /// </summary>
        [Map("Parcelamento.Parcelas")]
        public IList<ParcelaContract> Parcelas { get; set; }
        public IList<ParcelaContract> ParcelasFormaPagamento { get; set; }
        public String PedidoCompraCliente { get; set; }
        public Double PercentualDesconto { get; set; }
        public Double PercentualDescontoAcumulado { get; set; }
        public Double PercentualSeguroEntrega { get; set; }
        public bool PermiteImprimir { get; set; }
        [Map("Parcelamento.ComEntrada")]
        public bool PlanoPagamentoComEntrada { get; set; }
        /// <summary>
        /// PossuiErros, PossuiPendencias and PossuiPerguntas are plain settable flags, not computed
        /// from Inconsistencias within this class.
        /// </summary>
        public bool PossuiErros { get; set; }
        public bool PossuiPendencias { get; set; }
        public bool PossuiPerguntas { get; set; }
        public IList<ProfissionalContract> Profissionais { get; set; }
        [Map("Parcelamento.QuantidadeParcelas")]
        public int QuantidadeParcelasPlanoPagamento { get; set; }
        public bool RecalcularParcelas { get; set; }
        public bool RequisitarFinalidadeVenda { get; set; }
        public string SenhaLiberacaoPendencia { get; set; }
        public SituacaoVenda? Situacao { get; set; }
        public bool SomenteLeitura { get; set; }
        public double SubTotal { get; set; }
        [Map("Cliente.Telefone")]
        public string Telefone { get; set; }
        /// <summary>
        /// Nullable double here, although AtualizarDadosOrcamentoContract sends TipoOperacao as an
        /// int.
        /// </summary>
        public Nullable<double> TipoOperacao { get; set; }
        public string TipoOperacaoDescricao { get; set; }
        public TransportadoraOrcamentoContract Transportadora { get; set; }
        /// <summary>
        /// TurnoEntrega is a nullable enum, and DescricaoTurnoEntrega above is a separate string
        /// that this class does not derive from it.
        /// </summary>
        public Nullable<TurnosEntrega> TurnoEntrega { get; set; }
        [Map("Cliente.SiglaUf")]
        public string Uf { get; set; }
        public bool UtilizaPlanoPagamento { get; set; }
        public bool Valido { get; set; }
        /// <summary>
        /// The totals here repeat every total field of ItensTotaisOrcamentoContract, but its
        /// PerdaCotacao list is not carried.
        /// </summary>
        public double ValorAcrescimoFinanceiro { get; set; }
        public double ValorDesconto { get; set; }
        public double ValorDespesasInclusas { get; set; }
        /// <summary>
        /// ValorEntrada is the only amount taken from the payment plan; it sits next to the quote's
        /// own totals, but nothing here adds it into ValorTotal.
        /// </summary>
        [Map("Parcelamento.ValorEntrada")]
        public double ValorEntrada { get; set; }
        public double ValorFrete { get; set; }
        public double ValorIPI { get; set; }
        public double ValorSeguroEntrega { get; set; }
        public double ValorSubstituicao { get; set; }
        public double ValorTotal { get; set; }
        public double ValorTotalMercadorias { get; set; }
        public bool VendaComAutorizado { get; set; }
        /// <summary>
        /// Vendedor holds one salesperson and Vendedores a list; no rule here keeps the single one
        /// inside the list.
        /// </summary>
        public Vendedor.Contratos.VendedorContract Vendedor { get; set; }
        public IList<Vendedor.Contratos.VendedorContract> Vendedores { get; set; }
        public string ObservacaoNF { get; set; }
        public string ObservacaoOrcamento { get; set; }
        /// <summary>
        /// UsarObservacaoTextoLivreNF is a separate flag beside ObservacaoNF; this class does not
        /// act on it.
        /// </summary>
        public bool UsarObservacaoTextoLivreNF { get; set; }
        }
}
