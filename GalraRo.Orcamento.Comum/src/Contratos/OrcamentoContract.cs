/*
 * Carries a full quote: header codes, customer data, totals, payment plan, delivery, validation
 * results and participants. Properties tagged with Map name dotted paths on nested objects such as
 * Cliente, FormaPagamento and Parcelamento, while untagged properties hold values set directly.
 * The Parcelamento paths repeat in RemoverPlanoPagamentoContract, the validation fields in
 * ValidarOrcamentoContract and the money fields in TotaisOrcamentoContract, so renaming one copy
 * leaves the others unmatched.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class OrcamentoContract : ContractBase
    {
        /// <summary>
        /// Two identifiers coexist: this Guid and the string IdentificadorOrcamento, which is the
        /// form item contracts use to point back to the quote.
        /// </summary>
        public Guid Identificador { get; set; }

        public int Codigo { get; set; }

        public string PedidoCompraCliente { get; set; }

        /// <summary>
        /// Nullable, so a quote can exist without a number.
        /// </summary>
        public int? Numero { get; set; }

        public string IdentificadorOrcamento { get; set; }

        public string CodigoDAV { get; set; }
        
        public string FilialOrcamento { get; set; }

        public int AreaVenda { get; set; }       
        
        public int CodigoFormaPagamento { get; set; }

        [Map("FormaPagamento.Nome")]
        public string NomeFormaPagamento { get; set; }

        public int? CodigoTipoDocumento { get; set; }

        [Map("TipoDocumento.Descricao")]
        public string DescricaoTipoDocumento { get; set; }

        [Map("Cliente.Codigo")]
        public int CodigoCliente { get; set; }
        
        /// <summary>
        /// The attribute supplies DefaultValue Consumidor Final for this path;
        /// ResumoOrcamentoContract uses the same default, so changing it here alone makes the two
        /// types disagree.
        /// </summary>
        [Map("Cliente.Nome", DefaultValue = "Consumidor Final")]
        public string NomeCliente { get; set; }

        [Map("Cliente.CpfCnpj")]
        public string CpfCnpjCliente { get; set; }

        [Map("Cliente.Telefone")]
        public string Telefone { get; set; }

        [Map("Cliente.Endereco")]
        public string Endereco { get; set; }

        [Map("Cliente.Bairro")]
        public string Bairro { get; set; }

        [Map("Cliente.Cidade.Nome")]
        public string Cidade { get; set; }

        [Map("Cliente.Estado.Sigla")]
        public string Uf { get; set; }

        [Map("Cliente.Cep")]
        public string Cep { get; set; }

        /// <summary>
        /// Money fields are plain doubles set from outside; nothing here derives SubTotal or
        /// ValorTotal from the other amounts.
        /// </summary>
        public double ValorIPI { get; set; }

        public double ValorTotalMercadorias { get; set; }

        public double ValorDespesasInclusas { get; set; }

        public double PercentualDesconto { get; set; }

        public double DescontoAcumulado { get; set; }

        public double PercentualDescontoAcumulado { get; set; }

        public double ValorDesconto { get; set; }

        public double ValorAcrescimoFinanceiro { get; set; }

        public double ValorFrete { get; set; }

        public double SubTotal { get; set; }

        public double ValorTotal { get; set; }

        public string TipoOperacaoDescricao { get; set; }

        public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }

        [Map("Parcelamento.CodigoPlanoPagamento")]
        public int CodigoPlanoPagamento { get; set; }

        [Map("Parcelamento.DescricaoPlanoPagamento")]
        public string DescricaoPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoParcela")]
        public int CodigoParcelaPlanoPagamento { get; set; }

        [Map("Parcelamento.QuantidadeParcelas")]
        public int QuantidadeParcelasPlanoPagamento { get; set; }

        [Map("Parcelamento.CodigoCarencia")]
        public int CodigoCarenciaPlanoPagamento { get; set; }

        [Map("Parcelamento.DiasCarencia")]
        public int DiasCarenciaPlanoPagamento { get; set; }

        [Map("Parcelamento.DocumentoPlanoPagamento.Codigo")]
        public int CodigoDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.DocumentoPlanoPagamento.Nome")]
        public string NomeDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.ComEntrada")]
        public bool PlanoPagamentoComEntrada { get; set; }

        [Map("Parcelamento.CodigoDocumentoEntrada")]
        public int CodigoDocumentoEntrada { get; set; }

        [Map("Parcelamento.NomeDocumentoEntrada")]
        public string NomeDocumentoEntrada { get; set; }

        [Map("Parcelamento.ValorEntrada")]
        public double ValorEntrada { get; set; }

        /// <summary>
        /// Parcelas follows the payment plan path, while ParcelasFormaPagamento further down has no
        /// tag and is a separate list.
        /// </summary>
        [Map("Parcelamento.Parcelas")]
        public IList<ParcelaContract> Parcelas { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public DateTime? DataMarcadaEntrega { get; set; }

        public TurnosEntrega? TurnoEntrega { get; set; }

        public string DescricaoTurnoEntrega { get; set; }

        public IList<ParcelaContract> ParcelasFormaPagamento { get; set; }

        /// <summary>
        /// Inconsistencias groups issues by type, and the Possui flags summarise them; the flags
        /// are independent properties and are not recomputed from the list here.
        /// </summary>
        public bool Valido { get; set; }

        public IList<TipoInconsistenciaContract> Inconsistencias { get; set; }

        public bool PossuiErros { get; set; }

        public bool PossuiPendencias { get; set; }

        public bool PossuiPerguntas { get; set; }

        public bool ObrigatorioInformarMotivoLiberacaoPendencias { get; set; }

        /// <summary>
        /// The release password and reason travel as plain strings beside the flag that says a
        /// reason is required; this class does not check them against that flag.
        /// </summary>
        public string SenhaLiberacaoPendencia { get; set; }

        public string MotivoLiberacaoPendencia { get; set; }

        public bool EntregaPosterior { get; set; }

        public string Situacao { get; set; }

        public string DescricaoSituacao { get; set; }

        public double ValorSubstituicao { get; set; }

        public bool RequisitarFinalidadeVenda { get; set; }

        public string FinalidadeVenda { get; set; }

        public DateTime? DataValidade { get; set; }

        public IList<EnderecoContract> Enderecos { get; set; }

        public IndicadorOrcamentoContract Indicador { get; set; }

        public double ValorSeguroEntrega { get; set; }

        public double PercentualSeguroEntrega { get; set; }

        public TransportadoraOrcamentoContract Transportadora { get; set; }

        /// <summary>
        /// Both a seller list and the single Vendedor at the end exist; nothing here ties the
        /// single seller to the list.
        /// </summary>
        public IList<VendedorContract> Vendedores { get; set; }

        public IList<ProfissionalContract> Profissionais { get; set; }

        public bool VendaComAutorizado { get; set; }

        public bool SomenteLeitura { get; set; }

        public AutorizadoContract Autorizado { get; set; }

        public bool UtilizaPlanoPagamento { get; set; }

        public VendedorContract Vendedor { get; set; }
    }
}
