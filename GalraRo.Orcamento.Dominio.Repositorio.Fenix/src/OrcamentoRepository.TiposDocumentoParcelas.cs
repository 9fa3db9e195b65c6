/*
 * Lists document types and reads the installment plan and installments of an Orcamento through
 * dynamic Fenix objects. Each method opens its own InvokeContext over the budget inside a using
 * block, so the context is disposed when the method returns. Each passes a lambda that calls a
 * method on a dynamic object and casts its result to string, and names the type it expects back.
 */
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;
using Entities = GalraRo.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    using Orcamento = GalraRo.Orcamento.Dominio.Entidades.Orcamento;

    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public IList<Entities.TipoDocumento> ListarTiposDocumento(Orcamento.Orcamento orcamento, Int32 codigoFormaPagamento)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento, true))
            {
                // The installment object is read once so that both the payment-form call and the
                // document-type query below work on this same object.
                dynamic parcelamento = contexto.Read(i => i.oParcelamento);

                // A code of zero or less skips setting the payment form, so the list is queried
                // with whatever form the installment already holds.
                if (codigoFormaPagamento > 0)
                {
                    contexto.Call(i => i.oFormaDePagamento.DefinirValor(codigoFormaPagamento), i => parcelamento);
                }

                return contexto.Execute<List<Entities.TipoDocumento>>(new Func<dynamic, FenixContext, string>((o, c) =>
                {
                    return (string)o.oTipoDeDocumento.BuscarLista();
                }), parcelamento, false, false);
            }
        }

        public IList<Entities.TipoDocumento> ListarTiposDocumentoEntrada(Orcamento.Orcamento orcamento)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento))
            {
                // The path lambda chooses the entry document-type object as the target for
                // BuscarLista.
                PageMessage<Entities.TipoDocumento> s = contexto.List<Entities.TipoDocumento>(new Func<dynamic, FenixContext, string>((o, c) =>
                {
                    return (string)o.BuscarLista();
                }), i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumentoEntrada, getPage: false);

                // If the result or its Entities is null, the method returns null rather than an
                // empty list.
                return s?.Entities?.ToList();
            }
        }

        public Orcamento.Parcelamento ObterParcelamento(Orcamento.Orcamento orcamento)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento, true))
            {
                // The lambda goes from the root object to oParcelamento itself, unlike
                // ListarTiposDocumento, which passes the installment as the target.
                return contexto.Execute<Orcamento.Parcelamento>((o, c) =>
                {
                    return (string)o.oParcelamento.ObterParcelamento();
                }, true, true);
            }
        }

        public IList<Orcamento.Parcela> ObterParcelas(Orcamento.Orcamento orcamento)
        {
            using (InvokeContext contexto = new InvokeContext(orcamento, true))
            {
                return contexto.Execute<IList<Orcamento.Parcela>>((o, c) =>
                {
                    return (string)o.oParcelamento.ObterParcelas();
                }, true, true);
            }
        }
    }
}
