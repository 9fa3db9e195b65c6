/*
 * Cancellation of an order, recording user, seller, reason and date, plus a separate situation,
 * date and note for the commission, financial and fiscal sides, and the list of cancelled items.
 * Salvar persists it through the inherited SaveOrUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class PedidoCancelado : DomainBaseRepository<PedidoCancelado, IPedidoCanceladoRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }

        public virtual int CodigoUsuario { get; set; }

        public virtual DateTime Data { get; set; }

        /// <summary>
        /// The situation dates are not nullable, so an unset one holds DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataSituacaoComissao { get; set; }

        public virtual DateTime DataSituacaoFinanceira { get; set; }

        public virtual DateTime DataSituacaoFiscal { get; set; }

        public virtual Motivo Motivo { get; set; }

        public virtual string ObservacaoFinanceira { get; set; }

        public virtual string ObservacaoFiscal { get; set; }

        public virtual Pedido Pedido { get; set; }

        /// <summary>
        /// Commission situation is a short number, unlike the financial and fiscal situations,
        /// which are strings.
        /// </summary>
        public virtual short SituacaoComissao { get; set; }

        public virtual string SituacaoFinanceira { get; set; }

        public virtual string SituacaoFiscal { get; set; }

        public virtual Vendedor.Vendedor Vendedor { get; set; }

        public virtual IList<ItemCancelado> ItensCancelados { get; set; }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Delegates to the inherited SaveOrUpdate with no checks of its own before saving.
        /// </summary>
        public virtual void Salvar()
        {
            SaveOrUpdate();
        }

        #endregion Métodos
    }
}
