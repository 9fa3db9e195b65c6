/*
 * Holds a persistent product offer: its validity dates, offered price, stock quantities, payment
 * forms and per-branch entries. The base price it starts from is derived from the sales area or,
 * failing that, the product. Persistence comes through the generic repository base typed to
 * Oferta.
 */
namespace GalraRo.Entidades.Produto.Preco
{
    using System;
    using System.Collections.Generic;

    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Entidades.Empresa;
    using GalraRo.Entidades.Financeiro.Parcelamento;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    /// <summary>
    /// Offer of a product with its period, payment forms and per-branch prices.
    /// </summary>
    public class Oferta : DomainBaseRepository<Oferta, IOfertaRepository>
    {
        /// <summary>
        /// Decides PrecoOriginal: with an area whose PrecoVenda is 12.5, that value is returned
        /// even if Produto.Preco is 10; only a null area falls back to the product.
        /// </summary>
        public virtual ProdutoAreaVenda AreaVenda { get; set; }

        public virtual int Codigo { get; set; }

        public virtual int CodigoItem { get; set; }

        public virtual int CodigoProduto { get; set; }

        public virtual DateTime DataFinal { get; set; }

        public virtual DateTime DataInicial { get; set; }

        public virtual string Descricao { get; set; }

        public virtual IList<FormaPagamento> FormasPagamento { get; set; }

        public virtual Item Item { get; set; }

        public virtual IList<OfertaFilial> OfertasFiliais { get; set; }

        /// <summary>
        /// Offer price, held apart from PrecoOriginal, which is computed on each read and has no
        /// setter.
        /// </summary>
        public virtual double Preco { get; set; }

        /// <summary>
        /// Sales-area price when an area is set, otherwise the product price; Produto must then be
        /// set.
        /// </summary>
        public virtual double PrecoOriginal => AreaVenda?.PrecoVenda ?? Produto.Preco;

        /// <summary>
        /// Read by PrecoOriginal when AreaVenda is null; a null Produto at that point throws
        /// NullReferenceException.
        /// </summary>
        public virtual Produto Produto { get; set; }

        public virtual double QuantidadeDisponivel { get; set; }

        public virtual double QuantidadeOfertada { get; set; }

        public virtual double QuantidadeReserva { get; set; }

        public virtual double QuantidadeVendida { get; set; }

        public virtual string Unidade { get; set; }
    }
}
