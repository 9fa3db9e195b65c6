/*
 * Lists outgoing invoices for a sale order number, querying through Pedido.Numero.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Core.Exceptions;
using GalraRo.Repositorios.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;

namespace GalraRo.Fiscal.Repositorios
{
    public class NotaFiscalSaidaRepository : RepositoryBase<NotaFiscalSaida>, INotaFiscalSaidaRepository
    {
        public IList<NotaFiscalSaida> ListarPorPedido(int numeroPedido)
        {
            var notasFiscais = Session.QueryOver<NotaFiscalSaida>()
                                      .Where(n => n.Pedido.Numero == numeroPedido)
                                      .List();

            // No match for the order raises RegisterNotFoundException, so callers never get an
            // empty list.
            if (notasFiscais == null || !notasFiscais.Any())
                throw new RegisterNotFoundException();

            return notasFiscais;
        }
    }
}
