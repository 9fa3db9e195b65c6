/*
 * Extends PesquisaPadraoContract with an int CodigoCliente, the TipoConsulta and TipoPessoa
 * strings, and a DataReferencia that is DateTime.MinValue when unset.
 */
using GalraRo.Comum.Contratos;
using System;

namespace GalraRo.Orcamento.Comum.Pesquisa.Cliente
{
    public class PesquisaClienteConsultasPadraoContract : PesquisaPadraoContract
    {
        public int CodigoCliente { get; set; }
        public string TipoConsulta { get; set; }
        public string TipoPessoa { get; set; }
        public DateTime DataReferencia { get; set; }
    }
}
