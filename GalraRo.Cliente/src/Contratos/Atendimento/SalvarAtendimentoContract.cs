/*
 * Input for IAtendimentoService.Salvar. Related activity, reason and seller are passed by code
 * here, whereas AtendimentoContract carries their names.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos.Atendimento
{
    public class SalvarAtendimentoContract : ContractBase
    {
        public int? Codigo { get; set; }
        public string CodigoAtividade { get; set; }
        /// <summary>
        /// A plain int, so it is always sent and is 0 when the caller leaves it unset.
        /// </summary>
        public int CodigoCliente { get; set; }
        public string CodigoMotivo { get; set; }
        public string CodigoVendedor { get; set; }
        public string Contato { get; set; }
        public DateTime? DataProximoContato { get; set; }
        /// <summary>
        /// Optional order number, with no counterpart in AtendimentoContract.
        /// </summary>
        public int? NumeroPedido { get; set; }
        public string Telefone { get; set; }
        public string Texto { get; set; }
    }
}
