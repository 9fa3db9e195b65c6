/*
 * One open document of a client, listed inside PesquisarDocumentosAbertoContract. Amounts are
 * doubles. Dates such as DataEmissao and Vencimento are plain strings, so this type neither parses
 * nor checks them. TipoDocumento is a bare int.
 */
using System.Security.Cryptography.X509Certificates;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class DocumentoContract : ContractBase
    {
        public double Atraso { get; set; }
        public string CartorioProtesto { get; set; }
        /// <summary>
        /// A string here, while most other contracts hold the client code as an int.
        /// </summary>
        public string CodigoCliente { get; set; }
        public double Creditos { get; set; }
        public string DataEmissao { get; set; }
        /// <summary>
        /// Desconto, Encargos and Creditos per document have matching totals in
        /// PesquisarDocumentosAbertoContract.
        /// </summary>
        public double Desconto { get; set; }
        public string Descricao { get; set; }
        public double Encargos { get; set; }
        public string Historico { get; set; }
        public string LocalPortador { get; set; }
        public string Numero { get; set; }
        public string NumeroOrcamento { get; set; }
        public string SituacaoCobranca { get; set; }
        public int TipoDocumento { get; set; }
        public double Valor { get; set; }
        public double ValorTotal { get; set; }
        public string Vencimento { get; set; }
        public string Vendedor { get; set; }
    }
}
