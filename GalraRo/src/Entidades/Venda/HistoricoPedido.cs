/*
 * History entry for an order: a timestamped text note with the branch, user and seller, plus the
 * sale and conference situations captured at that moment.
 */
using GalraRo.Comum;
using System;

namespace GalraRo.Entidades.Venda
{
    public class HistoricoPedido
    {
        public virtual int Codigo { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual Empresa.Filial Filial { get; set; }

        public virtual string Historico { get; set; }

        public virtual Pedido Pedido { get; set; }

        public virtual int SituacaoConferencia { get; set; }

        public virtual SituacaoVenda SituacaoVenda { get; set; }

        public virtual Seguranca.Usuario Usuario { get; set; }

        public virtual Vendedor.Vendedor Vendedor { get; set; }
    }
}
