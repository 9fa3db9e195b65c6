/*
 * Extends PesquisaPadraoContract with search filters; NumeroPedido and CodigoCliente are nullable
 * ints, while CodigoFilial and CodigoVendedor are strings.
 */
using GalraRo.Comum.Contratos;
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosPesquisarOrcamentoContract : PesquisaPadraoContract
    {
        public Nullable<int> NumeroPedido { get; set; }
        public string CodigoFilial { get; set; }
        public Nullable<int> CodigoCliente { get; set; }
        public string Situacao { get; set; }
        public string CodigoVendedor { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Both dates are nullable, so either one can be omitted as null.
        /// </summary>
        public Nullable<DateTime> DataInicial { get; set; }
        public Nullable<DateTime> DataFinal { get; set; }
    }
}
