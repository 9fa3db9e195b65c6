namespace GalraRo.Fiscal.Contratos.NotaFiscal
{
    using System;
    using GalraRo.Core;
    using GalraRo.Core.Enums;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Transport base for incoming and outgoing invoices. The description properties below are
    /// computed from enum fields on every read and have no setters, so a client that only
    /// deserializes this contract never receives them unless the serializer emits get-only members.
    /// </summary>
    public class NotaFiscalContract : ContractBase
    {
        /// <summary>
        /// Recupera a chave da nota fiscal.
        /// </summary>
        /// <value>
        /// A chave da nota fiscal.
        /// </value>
        public String ChaveNFe { get; set; }

        /// <summary>
        /// Recupera o código de nota fiscal.
        /// </summary>
        /// <value>
        /// O código de nota fiscal.
        /// </value>
        public int Codigo { get; set; }

        /// <summary>
        /// Recupera o cpf ou cnpj de nota fiscal.
        /// </summary>
        /// <value>
        /// O cpf ou cnpj de nota fiscal.
        /// </value>
        public String CpfCnpj { get; set; }

        /// <summary>
        /// Recupera o confirmada de nota fiscal.
        /// </summary>
        /// <value>
        /// O confirmada de nota fiscal.
        /// </value>
        public Boolean Confirmada { get; set; }

        /// <summary>
        /// Recupera o data de cancelamento de nota fiscal.
        /// </summary>
        /// <value>
        /// O data de cancelamento de nota fiscal.
        /// </value>
        public DateTime? DataCancelamento { get; set; }

        /// <summary>
        /// Recupera o data de emissão de nota fiscal.
        /// </summary>
        /// <value>
        /// O data de emissão de nota fiscal.
        /// </value>
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Recupera a descrição da filial.
        /// </summary>
        /// <value>
        /// A descrição da filial.
        /// </value>
        [Map("Filial.Descricao")]
        public String DescricaoFilial { get; set; }

        /// <summary>
        /// Recupera a descrição da situação da nota fiscal eletrônica.
        /// </summary>
        /// <value>
        /// O descrição da situação da nota fiscal eletrônica.
        /// </value>
        public String DescricaoSituacaoNFe
        {
            // Computed on each read, never stored: changing SituacaoNFe changes this text at once.
            // EnumHelper is given the member name (ToString of the enum), not the underlying
            // number.
            get
            {
                // The member name is looked up in SituacaoNFe, so renaming a member of that enum
                // breaks the lookup for stored values with that name. The description text comes
                // from the member's StringValue attribute, for example "Envio-Sem Retorno" for
                // EnvioSemRetorno, not from the persisted code "C".
                return EnumHelper.GetItemDescription(typeof(SituacaoNFe), this.SituacaoNFe.ToString());
            }
        }

        /// <summary>
        /// Recupera o tipo da nota fiscal.
        /// </summary>
        /// <value>
        /// O tipo da nota fiscal.
        /// </value>
        public String DescricaoTipo
        {
            // Read-only and derived from Tipo, so it always matches the current type.
            get
            {
                // Tipo defaults to NotaFiscal, the first member, so an unset contract still yields
                // "Nota Fiscal" rather than null.
                return EnumHelper.GetItemDescription(typeof(TipoNotaFiscal), Tipo.ToString());
            }
        }

        /// <summary>
        /// Recupera a descrição do tipo de operação.
        /// </summary>
        /// <value>
        /// A descrição do tipo de operação.
        /// </value>
        [Map("TipoOperacao.Descricao")]
        public String DescricaoTpo { get; set; }

        /// <summary>
        /// Recupera o nome do fornecedor da nota fiscal.
        /// </summary>
        /// <value>
        /// O nome do fornecedor da nota fiscal.
        /// </value>
        public String NomeFornecedor { get; set; }

        /// <summary>
        /// Recupera o nome do cliente da nota fiscal.
        /// </summary>
        /// <value>
        /// O nome do cliente da nota fiscal.
        /// </value>
        public String NomeCliente { get; set; }

        /// <summary>
        /// Recupera o nº da nota fiscal.
        /// </summary>
        /// <value>
        /// O nº da nota fiscal.
        /// </value>
        public String Numero { get; set; }

        /// <summary>
        /// Recupera a observação da nota fiscal.
        /// </summary>
        /// <value>
        /// A observação da nota fiscal.
        /// </value>
        public String Observacao { get; set; }

        /// <summary>
        /// Recupera a observação que vai na nota fiscal de entrada.
        /// </summary>
        /// <value>
        /// A observação que vai na nota fiscal de entrada.
        /// </value>
        public String ObservacaoNFEntrada { get; set; }

        /// <summary>
        /// Recupera a série da nota fiscal.
        /// </summary>
        /// <value>
        /// A série da nota fiscal.
        /// </value>
        public String Serie { get; set; }

        /// <summary>
        /// Recupera a situação da nota fiscal eletrônica.
        /// </summary>
        /// <value>
        /// A situação da nota fiscal eletrônica.
        /// </value>
        public SituacaoNFe SituacaoNFe { get; set; }

        /// <summary>
        /// Recupera o tipo da nota fiscal.
        /// </summary>
        /// <value>
        /// O tipo da nota fiscal.
        /// </value>
        public TipoNotaFiscal Tipo { get; set; }

        /// <summary>
        /// Recupera o valor de desconto.
        /// </summary>
        /// <value>
        /// O valor de desconto.
        /// </value>
        public double ValorDesconto { get; set; }

        /// <summary>
        /// Recupera o valor do frete.
        /// </summary>
        /// <value>
        /// O valor do frete.
        /// </value>
        public double ValorFrete { get; set; }

        /// <summary>
        /// Recupera o valor do seguro.
        /// </summary>
        /// <value>
        /// O valor do seguro.
        /// </value>
        public double ValorSeguro { get; set; }

        /// <summary>
        /// Recupera o valor total.
        /// </summary>
        /// <value>
        /// O valor total.
        /// </value>
        public double ValorTotal { get; set; }
    }
}
