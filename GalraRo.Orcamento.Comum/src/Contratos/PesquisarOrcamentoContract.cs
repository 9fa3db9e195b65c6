/*
 * Carries string filters plus two non-nullable DateTime bounds; unlike in
 * FiltrosPesquisarOrcamentoContract, an unset date here holds DateTime.MinValue rather than null.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class PesquisarOrcamentoContract : Core.ContractBase
    {
        public string Numero { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public string Vendedor { get; set; }
        public string Filial { get; set; }
        public string Cliente { get; set; }
        public string Situacao { get; set; }
    }
}
