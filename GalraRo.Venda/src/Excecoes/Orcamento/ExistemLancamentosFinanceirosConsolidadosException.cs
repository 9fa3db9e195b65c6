/*
 * Domain error with a fixed message saying the financial entry has already been reconciled.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ExistemLancamentosFinanceirosConsolidadosException : DomainLayerException
    {
        public ExistemLancamentosFinanceirosConsolidadosException() : base("Fato Financeiro já conciliado.")
        {
        }
    }
}
