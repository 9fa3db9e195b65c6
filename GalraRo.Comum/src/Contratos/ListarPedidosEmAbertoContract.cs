/*
 * Search filter for open orders that adds a client, a branch and a date range to
 * PesquisaPadraoContract. Both date setters keep only the calendar date, so each bound is stored
 * at midnight of its day.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ListarPedidosEmAbertoContract : PesquisaPadraoContract
    {
        private DateTime? _dataFinal;
        private DateTime? _dataInicial;

        public int CodigoCliente { get; set; }

        /// <summary>
        /// Código da filial.
        /// </summary>
        public string CodigoFilial { get; set; }

        public DateTime? DataFinal
        {
            get { return _dataFinal; }
            set
            {
                if (value != null)
                {
                    // Drops the time part, so 18:30 on any day becomes 00:00 of that same day. The
                    // rebuilt DateTime has Kind Unspecified whatever Kind the input had.
                    DateTime dataFinalTemp = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 0, 0, 0);
                    _dataFinal = dataFinalTemp;
                }
                else
                {
                    _dataFinal = null;
                }
            }
        }

        public DateTime? DataInicial
        {
            get { return _dataInicial; }
            set
            {
                if (value != null)
                {
                    // Same truncation as DataFinal, and assigning null clears the stored value.
                    DateTime dataInicialTemp = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 0, 0, 0);
                    _dataInicial = dataInicialTemp;
                }
                else
                {
                    _dataInicial = null;
                }
            }
        }
    }
}
