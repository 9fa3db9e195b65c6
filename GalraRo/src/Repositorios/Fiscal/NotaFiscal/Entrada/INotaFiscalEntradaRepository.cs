/*
 * Repository contract for incoming invoices, adding a list of the devolução notes for a pedido
 * number.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Fiscal.NotaFiscal.Entrada
{
    [ObjectMap("NotaFiscalEntradaRepository")]
    public interface INotaFiscalEntradaRepository : IRepositoryBase<NotaFiscalEntrada>
    {
        IList<NotaFiscalEntrada> ListarNotasDevolucaoPedido(int numeroPedido);
        /// <summary>
        /// Though the repository serves NotaFiscalEntrada, this lookup returns a NotaFiscalSaida,
        /// found from an entrada invoice code.
        /// </summary>
        NotaFiscalSaida ObterNotaDevolucaoPrimeiroItem(int codigoNotaFiscalEntrada);
    }
}
