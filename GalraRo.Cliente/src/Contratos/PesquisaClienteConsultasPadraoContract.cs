/*
 * Shared paged query behind the four Consultar operations and PesquisarDocumentos. DataReferencia
 * is not nullable, so it is DateTime.MinValue when left unset.
 */
using System;
using GalraRo.Comum.Contratos;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class PesquisaClienteConsultasPadraoContract : PesquisaPadraoContract
    {
        public int CodigoCliente { get; set; }
        public DateTime DataReferencia { get; set; }
        public string TipoConsulta { get; set; }
        public string TipoPessoa { get; set; }
    }
}
