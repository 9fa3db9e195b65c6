/*
 * Groups Situacao, FinalidadeVenda, PedidoCompraCliente, a nullable DataValidade and a
 * VendaComAutorizado flag into one ContractBase subclass.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AtualizarDadosOrcamentoContract : ContractBase
    {
        public string Situacao { get; set; }
        public string FinalidadeVenda { get; set; }
        public Nullable<DateTime> DataValidade { get; set; }
        public string PedidoCompraCliente { get; set; }
        public bool VendaComAutorizado { get; set; }
    }
}
