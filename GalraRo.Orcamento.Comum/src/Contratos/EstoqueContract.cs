/*
 * Carries one product's stock figures at a branch, identified by Filial and Codigo, with every
 * quantity held as decimal rather than double.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class EstoqueContract
    {
        public string Filial { get; set; }
        public string Descricao { get; set; }
        public string Codigo { get; set; }
        /// <summary>
        /// Each quantity is an independent settable value; nothing here keeps Quantidade consistent
        /// with the available, reserved, pending or in-transit figures.
        /// </summary>
        public decimal Quantidade { get; set; }
        public decimal QuantidadeDisponivel { get; set; }
        public decimal QuantidadeReservado { get; set; }
        public decimal PedidosFornecedor { get; set; }
        public decimal QtdeNaoEntregueExpedicao { get; set; }
        public decimal QuantidadeNaoEntregueFutura { get; set; }
        public decimal QuantidadeEmTransito { get; set; }
        public decimal QuantidadeDisponivelLote { get; set; }
        public string R { get; set; }
        public string T { get; set; }
    }
}
