/*
 * Declares the abstract base that the incoming and outgoing invoice classes share: identity,
 * branch, CFOP, parties, dates, status, freight and carrier data, and the monetary totals. It also
 * declares the abstract base for the physical volumes attached to an invoice. Almost every member
 * is a virtual auto-property that NHibernate maps and proxies. Subclasses override some of them,
 * such as CpfCnpj and NomeCliente, to derive a value instead of storing one. The only values
 * computed here are the freight description and the supplier name, and both are read from other
 * properties on each access.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Fornecedor;
using GalraRo.Entidades.Transporte;
using GalraRo.Fiscal;
using GalraRo.Repositorios.Fiscal.NotaFiscal;

namespace GalraRo.Entidades.Fiscal.NotaFiscal
{
    /// <summary>
    /// Entidade que representa uma nota fiscals.
    /// </summary>
    public abstract class NotaFiscal : ObjectBase
    {
        /// <summary>
        /// Id da nota fiscal
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Filial associada a esta nota fiscal
        /// </summary>
        public virtual Filial Filial { get; set; }

        /// <summary>
        /// Descrição do tipo do frete para saída na NFe e espelho da mesma
        /// </summary>
        public virtual string DescricaoTipoFrete
        {
            // Converts the TipoFrete enum value to its name and asks EnumHelper for the
            // description attached to that enum member, so a new freight type needs its
            // description declared on the enum.
            get { return EnumHelper.GetItemDescription(typeof(TipoFrete), TipoFrete.ToString()); }
        }

        /// <summary>
        /// Código de operações de negócio associado a esta nota fiscal
        /// </summary>
        public virtual Cfop Cfop { get; set; }

        /// <summary>
        /// Chave da Nfe de saida. Esta chave é criada com base na identificação da NF-e para o destinatário.
        /// </summary>
        public virtual string ChaveNFe { get; set; }

        /// <summary>
        /// Cliente associado a esta nota fiscal
        /// </summary>
        public virtual Entidades.Cliente.Cliente Cliente { get; set; }

        /// <summary>
        /// CNPJ/CPF associado a esta nota fiscal
        /// </summary>
        public virtual string CpfCnpj { get; set; }

        /// <summary>
        /// Lista de Contas a Pagar desta nota
        /// </summary>
        public virtual IList<ContaPagar> ContasPagar { get; set; }

        /// <summary>
        /// Lista de Contas a Receber desta nota
        /// </summary>
        public virtual IList<ContaReceber> ContasReceber { get; set; }

        /// <summary>
        /// Pega a data de cancelamento da nota fiscal
        /// </summary>
        public virtual DateTime? DataCancelamento { get; set; }

        /// <summary>
        /// Data de emissão desta nota fiscal
        /// </summary>
        public virtual DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Identificador da nota fiscal no sistema. Esta variável é utilizada sempre para
        /// referenciar a nota em operações de update/delete. Caso você queira listar a NF, mostrar
        /// nos relatórios ou consultás, deverá utilizar o <see cref="Numero"/>
        /// </summary>
        public virtual int CodigoDocumentoOrigem { get; set; }

        /// <summary>
        /// Diz se a nota fiscal já foi confirmada ou não
        /// </summary>
		public virtual bool Confirmada { get; set; }

        /// <summary>
        /// Fornecedor associado a esta nota fiscal
        /// </summary>
        public virtual Fornecedor.Fornecedor Fornecedor { get; set; }

        /// <summary>
        /// Read-only and derived from Fornecedor on every access, so it always reflects the
        /// currently linked supplier.
        /// </summary>
        public virtual string NomeFornecedor
        {
            // Returns null when no Fornecedor is linked.
            get { return Fornecedor?.Nome; }
        }

        /// <summary>
        /// Settable here; NotaFiscalEntrada overrides it to return Cliente?.Nome instead.
        /// </summary>
        public virtual string NomeCliente { get; set; }

        /// <summary>
        /// Número desta nota fiscal
        /// </summary>
        public virtual string Numero { get; set; }

        /// <summary>
        /// Informações adicionais sobre a nota fiscal
        /// </summary>
        public virtual string Observacao { get; set; }

        /// <summary>
        /// Observações sobre a nota fiscal de ENTRADA
        /// </summary>
        public virtual string ObservacaoNFEntrada { get; set; }

        /// <summary>
        /// Série da nota fiscal
        /// </summary>
        public virtual string Serie { get; set; }

        /// <summary>
        /// Situação desta nota fiscal
        /// </summary>
        public virtual SituacaoNFe SituacaoNFe { get; set; }

        /// <summary>
        /// Tipo desta nota fiscal, ou seja, Entrada ou Saída
        /// </summary>
        public virtual TipoNotaFiscal Tipo { get; set; }

        /// <summary>
        /// Tipo do frete do índice de conhecimento do transportador
        /// </summary>
        public virtual TipoFrete? TipoFrete { get; set; }

        /// <summary>
        /// Tipo de operação de entrada e saída da nota
        /// </summary>
        public virtual TipoOperacao TipoOperacao { get; set; }

        /// <summary>
        /// Transportadora que será utilizada para a entrega desta nota fiscal
        /// </summary>
        public virtual Transportadora Transportadora { get; set; }

        /// <summary>
        /// Transportadora de redespacho que será utilizada para a entrega desta nota fiscal
        /// </summary>
        public virtual Transportadora TransportadoraRedespacho { get; set; }

        /// <summary>
        /// Propriedade que define o valor total de todos os descontos na nota
        /// </summary>
        public virtual double ValorDesconto { get; set; }

        /// <summary>
        /// Propriedade que define o valor total de todos os fretes na nota
        /// </summary>
        public virtual double ValorFrete { get; set; }

        /// <summary>
        /// Propriedade que define o valor total de todos os seguros na nota
        /// </summary>
        public virtual double ValorSeguro { get; set; }

        /// <summary>
        /// Valor total da nota fiscal
        /// </summary>
        public virtual double ValorTotal { get; set; }

        /// <summary>
        /// Construtor para uso do NHibernate
        /// </summary>
        protected NotaFiscal()
        {
        }
    }

    /// <summary>
    /// Entidade que representa um volume para uma saída e entrada de nota fiscal.
    /// </summary>
    public abstract class VolumeNotaFiscal
    {
        /// <summary>
        /// Id da nota fiscal
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Propriedade que informa o peso bruto do produto
        /// </summary>
        public virtual double PesoBruto { get; set; }

        /// <summary>
        /// Propriedade que informa o peso líquido do produto
        /// </summary>
        public virtual double PesoLiquido { get; set; }

        /// <summary>
        /// Quantidade do produto para este volume
        /// </summary>
        public virtual int Quantidade { get; set; }

        /// <summary>
        /// Construtor para uso do NHibernate
        /// </summary>
        protected VolumeNotaFiscal()
        {
        }
    }
}
