/*
 * Completed sale linked back to its order, holding the origin document code, the date, and the
 * receivables and cash entries tied to it.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using System;
using System.Collections.Generic;

namespace GalraRo.Entidades.Venda
{
    public class Venda : DomainBaseRepository<Venda, IVendaRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual int CodigoDocumentoOrigem { get; set; }

        public virtual IList<ContaReceber> ContasReceber { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual IList<LancamentoCaixa> LancamentosCaixa { get; set; }

        public virtual Pedido Pedido { get; set; }
    }
}
