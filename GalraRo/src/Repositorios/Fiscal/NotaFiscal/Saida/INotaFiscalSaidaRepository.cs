/*
 * Repository contract for NotaFiscalSaida entities, adding a list of the outgoing invoices for a
 * pedido number.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Fiscal.NotaFiscal.Saida
{
    [ObjectMap("NotaFiscalSaidaRepository")]
    public interface INotaFiscalSaidaRepository : IRepositoryBase<NotaFiscalSaida>
    {
        IList<NotaFiscalSaida> ListarPorPedido(int numeroPedido);
    }
}
