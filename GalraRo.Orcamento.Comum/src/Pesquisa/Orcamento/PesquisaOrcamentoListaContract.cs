/*
 * Extends PesquisaPadraoContract with CodigoVendedor, CodigoFilial and two DateTime bounds that
 * hold DateTime.MinValue when unset.
 */
using System;

namespace GalraRo.Orcamento.Comum.Pesquisa.Orcamento
{
    public class PesquisaOrcamentoListaContract : GalraRo.Comum.Contratos.PesquisaPadraoContract
    {
        public string CodigoVendedor { get; set; }
        public string CodigoFilial { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
