/*
 * Defines the outgoing invoice, its line items and its volumes on top of the shared NotaFiscal,
 * ItemNotaFiscal and VolumeNotaFiscal bases. Items take their product code and description from a
 * Servico when one is linked, otherwise from the Produto, and they read stock figures from
 * Estoque, using 0 when there is none. An item is identified by its invoice's Codigo together with
 * its own Codigo, and the identity rules tolerate items that are not yet attached to an invoice.
 * The invoice's weights and volume count are summed from its Volumes on each read. A repository
 * resolved once from ObjectFactory is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Venda;
using GalraRo.Repositorios.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Spring;

namespace GalraRo.Entidades.Fiscal.NotaFiscal.Saida
{
    /// <summary>
    /// A volume of an outgoing invoice; NotaFiscalSaida sums these volumes' weights and quantities
    /// to produce its PesoBruto, PesoLiquido and Volume totals.
    /// </summary>
    public class VolumeNotaFiscalSaida : VolumeNotaFiscal
    {
        /// <summary>
        /// Construtor para uso do NHibernate
        /// </summary>
        public VolumeNotaFiscalSaida()
        {
        }

        /// <summary>
        /// Nota fiscal associada a este volume
        /// </summary>
        public virtual NotaFiscalSaida NotaFiscal { get; set; }
    }

    /// <summary>
    /// Representa um item de uma nota fiscal de saída.
    /// </summary>
    public class ItemNotaFiscalSaida : ItemNotaFiscal
    {
        /// <summary>
        /// Codigo do produto
        /// </summary>
        public override string CodigoProduto
        {
            // Prefers the service code and falls back to the product code when there is no Servico
            // or its Codigo is null; returns null when neither is available.
            get { return Servico?.Codigo ?? Produto?.CodigoProduto; }
        }

        /// <summary>
        /// Descrição do produto.
        /// </summary>
        public override string DescricaoProduto
        {
            // Uses the same Servico-first fallback as CodigoProduto, taking the service's
            // DescricaoCompleta, otherwise the product's Descricao.
            get { return Servico?.DescricaoCompleta ?? Produto?.Descricao; }
        }

        /// <summary>
        /// ItemPedido
        /// </summary>
        public virtual ItemPedido ItemPedido { get; set; }

        /// <summary>
        /// Nota fiscal associada a este Item
        /// </summary>
        public virtual NotaFiscalSaida NotaFiscal { get; set; }

        /// <summary>
        /// Preço total do último item + todos seus tributos
        /// </summary>
        public override double PrecoTotal
        {
            // Only price and unit discount go into the result; for example, a Quantidade of 3, a
            // Preco of 10 and a DescontoUnitario of 2 give 30 − 6 = 24.
            get { return (Quantidade * Preco) - (Quantidade * DescontoUnitario); }
        }

        /// <summary>
        /// Quantidade de produtos devolvidos
        /// </summary>
        public virtual double QuantidadeDevolvida { get; set; }

        /// <summary>
        /// Quantidade do produto no estoque
        /// </summary>
        public virtual double QuantidadeEstoque
        {
            // Returns 0 when the item has no Estoque, so callers cannot tell a missing stock
            // record from an empty one.
            get { return Estoque?.Quantidade ?? 0; }
        }

        /// <summary>
        /// Quantidade da nota que ainda não foi entregue pela expedição
        /// </summary>
        public virtual double QuantidadeNaoEntregueExpedicao
        {
            // Returns 0 when there is no Estoque, like QuantidadeEstoque.
            get { return Estoque?.QuantidadeNaoEntregueExpedicao ?? 0; }
        }

        /// <summary>
        /// Quantidade de produtos que estão reservados para entrega futura
        /// </summary>
        public virtual double QuantidadeNaoEntregueFutura
        {
            // Returns 0 when there is no Estoque.
            get { return Estoque?.QuantidadeNaoEntregueFutura ?? 0; }
        }

        /// <summary>
        /// Serviço deste item da nota fiscal
        /// </summary>
        public virtual Produto.Servico Servico { get; set; }

        /// <summary>
        /// An item without an invoice hashes on its own Codigo alone. Once NotaFiscal is assigned,
        /// the hash changes, so an item placed in a hash set or dictionary before being attached
        /// will not be found there afterwards.
        /// </summary>
        public override int GetHashCode()
        {
            // Guards the unattached case, so hashing never dereferences a null NotaFiscal.
            if (NotaFiscal == null)
                return Codigo.GetHashCode();
            // Tuple.Create combines the two codes into a single hash that matches the pair
            // compared by Equals.
            return Tuple.Create(NotaFiscal.Codigo, Codigo).GetHashCode();
        }

        /// <summary>
        /// Equality is the pair made of the invoice Codigo and the item Codigo, checked only when
        /// both items are attached to an invoice.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Anything that is not an ItemNotaFiscalSaida becomes null and is rejected below.
            var outro = obj as ItemNotaFiscalSaida;
            // A null argument or an object of another type is never equal.
            if (outro == null)
                return false;
            // The same instance is always equal, even when it has no invoice yet.
            if (ReferenceEquals(this, outro))
                return true;
            // Two separate items where either one lacks an invoice are never equal, even when
            // their Codigo values match.
            if (NotaFiscal == null || outro.NotaFiscal == null)
                return false;
            // The static object.Equals compares the boxed int codes by value.
            return object.Equals(NotaFiscal.Codigo, outro.NotaFiscal.Codigo) && object.Equals(Codigo, outro.Codigo);
        }
    }

    /// <summary>
    /// Nota fiscal de saída.
    /// </summary>
    public class NotaFiscalSaida : NotaFiscal
    {
        /// <summary>
        /// Construtor vazio para uso do NHibernate
        /// </summary>
        public NotaFiscalSaida()
        {
        }

        /// <summary>
        /// Static field shared by every NotaFiscalSaida after the first resolution.
        /// </summary>
        private static INotaFiscalSaidaRepository _repository;

        /// <summary>
        /// Acessador para o serviço de repositório de notas fiscais de saída.
        /// </summary>
        public new static INotaFiscalSaidaRepository Repository
        {
            // Resolves the repository lazily from ObjectFactory on the first read and then returns
            // the stored instance; new hides the inherited Repository when it is accessed through
            // this type.
            get { return _repository ?? (_repository = ObjectFactory.GetObject<INotaFiscalSaidaRepository>()); }
        }

        /// <summary>
        /// Atualização de uf e tributos
        /// </summary>
        public virtual int Atualizada { get; set; }

        /// <summary>
        /// Bairro que se dará a entrega
        /// </summary>
        public virtual string BairroEntrega { get; set; }

        /// <summary>
        /// Cep do endereço de entrega
        /// </summary>
        public virtual string CepEntrega { get; set; }

        /// <summary>
        /// Cidade que se dará a entrega
        /// </summary>
        public virtual string CidadeEntrega { get; set; }

        /// <summary>
        /// Data de entrega desta nota fiscal
        /// </summary>
        public virtual DateTime? DataEntrega { get; set; }

        /// <summary>
        /// Data de saída desta nota fiscal
        /// </summary>
        public virtual DateTime? DataSaida { get; set; }

        /// <summary>
        /// Data em que foi realizada a venda
        /// </summary>
        public virtual DateTime? DataVenda { get; set; }

        /// <summary>
        /// Descrição para o tipo de entrega
        /// </summary>
        public virtual string DescricaoTipoEntrega
        {
            // Looks up the description declared on the TipoEntrega member that has this name, in
            // the same way as DescricaoTipoFrete in the base class.
            get { return EnumHelper.GetItemDescription(typeof(TipoEntrega), TipoEntrega.ToString()); }
        }

        /// <summary>
        /// Lista de históricos de expedição associados a esta nota fiscal
        /// </summary>
        public virtual IList<HistoricoExpedicao> HistoricoExpedicoes { get; set; }

        /// <summary>
        /// Lista de itens desta nota fiscal
        /// </summary>
        public virtual IList<ItemNotaFiscalSaida> Itens { get; set; }

        /// <summary>
        /// Logradouro do endereço de entrega
        /// </summary>
        public virtual string LogradouroEntrega { get; set; }

        /// <summary>
        /// Número do cupom fiscal
        /// </summary>
        public virtual string NumeroCupom { get; set; }

        /// <summary>
        /// Obervacao que fica visível na impressão da nota fiscal e chega até a instituição.
        /// </summary>
        public virtual string ObservacaoPedido { get; set; }

        /// <summary>
        /// Propriedade que retorna a somatória do peso bruto de cada volume desta nota fiscal
        /// </summary>
        public virtual double PesoBruto
        {
            // Returns 0 when Volumes is null or empty; for example, volumes of 2.5 and 4.0 give
            // 6.5.
            get { return Volumes?.Sum(v => v.PesoBruto) ?? 0; }
        }

        /// <summary>
        /// Propriedade que retorna a somatória do peso liquido de cada volume desta nota fiscal
        /// </summary>
        public virtual double PesoLiquido
        {
            // Same rule as PesoBruto, applied to each volume's net weight.
            get { return Volumes?.Sum(v => v.PesoLiquido) ?? 0; }
        }

        /// <summary>
        /// Pedido que criou esta nota fiscal
        /// </summary>
        public virtual Pedido Pedido { get; set; }

        /// <summary>
        /// Devolução de nota fiscal de entrada
        /// </summary>
        public virtual NotaFiscalEntrada NotaFiscalEntrada { get; set; }

        /// <summary>
        /// Roteiro de entrega que contém esta nota fiscal
        /// </summary>
        public virtual RoteiroEntrega RoteiroEntrega { get; set; }

        /// <summary>
        /// Série do cupom fiscal
        /// </summary>
        public virtual string SerieCupom { get; set; }

        /// <summary>
        /// Tipo da entrega desta nota fiscal
        /// </summary>
        public virtual TipoEntrega TipoEntrega { get; set; }

        /// <summary>
        /// Uf que se dará a entrega
        /// </summary>
        public virtual string UfEntrega { get; set; }

        /// <summary>
        /// Venda associada a esta nota fiscal
        /// </summary>
        public virtual Venda.Venda Venda { get; set; }

        /// <summary>
        /// Lista de volumes desta nota fiscal, utilizado para descrever os atributos físicos destes produtos ao entregar
        /// </summary>
        public virtual IList<VolumeNotaFiscalSaida> Volumes { get; set; }

        /// <summary>
        /// Propriedade que retorna a somatória das quantidades dos volumes desta nota fiscal
        /// </summary>
        public virtual int Volume
        {
            // Adds up the int quantities of the volumes, for example 3 and 2 give 5; returns 0
            // when Volumes is null, and Enumerable.Sum throws OverflowException if the int total
            // overflows.
            get { return Volumes?.Sum(v => v.Quantidade) ?? 0; }
        }

        /// <summary>
        /// A plain int mapped next to Pedido; nothing in this class keeps it in step with Pedido.
        /// </summary>
        public virtual int NumeroPedido { get; set; }
    }
}
