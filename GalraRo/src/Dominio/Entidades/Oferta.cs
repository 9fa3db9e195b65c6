/*
 * Product offer for a sales area over a date range, holding price, per-branch prices, quantity
 * counters and allowed payment forms; it uses DomainBaseRepository, so it has a repository but no
 * rules type.
 */
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System;
using System.Collections.Generic;

namespace GalraRo.Dominio.Entidades
{
    public class Oferta : DomainBaseRepository<Oferta, IOfertaRepository>
    {
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Produto
        /// </summary>
        public virtual Produto Produto { get; set; }

        public virtual AreaVenda AreaVenda { get; set; }

        public virtual DateTime DataInicial { get; set; }

        public virtual DateTime DataFinal { get; set; }

        public virtual double Preco { get; set; }

        public virtual IList<OfertaFilial> OfertasFiliais { get; set; }

        public virtual double QuantidadeOfertada { get; set; }

        public virtual double QuantidadeVendida { get; set; }

        public virtual double QuantidadeReserva { get; set; }

        /// <summary>
        /// QuantidadeDisponivel is stored as given, not computed from the offered, sold and
        /// reserved amounts.
        /// </summary>
        public virtual double QuantidadeDisponivel { get; set; }

        public virtual IList<FormaPagamento> FormasPagamento { get; set; }

        public virtual Item Item { get; set; }

    }
}
