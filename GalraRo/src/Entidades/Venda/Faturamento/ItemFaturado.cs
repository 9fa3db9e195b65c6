/*
 * Entity linking an ItemPedido and its Pedido to a Filial and a NotaFiscalSaida, with a list
 * number and an optional date, built on a generic base class typed with itself and
 * IItemFaturadoRepository.
 */
using System;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Empresa = GalraRo.Entidades.Empresa;
using NotaFiscalSaida = GalraRo.Entidades.Fiscal.NotaFiscal.Saida.NotaFiscalSaida;

namespace GalraRo.Entidades.Venda.Faturamento
{
    public class ItemFaturado : DomainBaseRepository<ItemFaturado, IItemFaturadoRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual int NumeroLista { get; set; }

        /// <summary>
        /// Nullable, so an item can carry no date at all; check HasValue before reading Value.
        /// </summary>
        public virtual DateTime? DataCancelamento { get; set; }

        public virtual Pedido Pedido { get; set; }

        public virtual ItemPedido ItemPedido { get; set; }

        public virtual Empresa.Filial Filial { get; set; }

        public virtual NotaFiscalSaida NotaFiscalSaida { get; set; }
    }
}
