/*
 * Groups CodigoObjetoItemOrcamento, the product code and description, and two quantities with a
 * page of LoteProdutoContract rows and an ItemOrcamentoContract list.
 */
using System.Collections.Generic;
using GalraRo.Data.Pagging;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class LotesProdutoContract : GalraRo.Core.ContractBase
    {
        public int CodigoObjetoItemOrcamento { get; set; }
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public double QuantidadePedida { get; set; }
        public double QuantidadeReservada { get; set; }
        public PageMessage<LoteProdutoContract> Lotes { get; set; }
        public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }
    }
}
