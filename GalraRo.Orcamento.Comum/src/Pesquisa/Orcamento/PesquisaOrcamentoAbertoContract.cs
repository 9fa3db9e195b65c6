/*
 * Extends PesquisaPadraoContract with a string CodigoFilial, two non-nullable DateTime bounds, an
 * int Codigo and a Revenda flag.
 */
using System;

namespace GalraRo.Orcamento.Comum.Pesquisa.Orcamento
{
    public class PesquisaOrcamentoAbertoContract : GalraRo.Comum.Contratos.PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int Codigo { get; set; }
        public bool Revenda { get; set; }
    }
}
