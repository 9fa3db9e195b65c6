/*
 * Data contract for one row of the lost-quote search. Quantity and prices are doubles, and the
 * client and product fields are tied by [Map] to the dotted paths under Cliente and Produto. The
 * reason code and description, competitor name and order number are plain fields matched by their
 * own names.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;

namespace GalraRo.Venda.Contratos.CotacoesPerdidas
{
    /// <summary>
    /// A lost quote item in the lost-quote search, transformed from the PerdaCotacao entity.
    /// </summary>
    public class CotacaoPerdidaContract : ContractBase
    {
        public int Codigo { get; set; }
        public int NumeroPedido { get; set; }
        public DateTime DataMovimentacao { get; set; }
        [Map("Cliente.Codigo")]
        public int CodigoCliente { get; set; }
        [Map("Cliente.Nome")]
        public string NomeCliente { get; set; }
        [Map("Produto.Codigo")]
        public string CodigoProduto { get; set; }
        [Map("Produto.Descricao")]
        public string DescricaoProduto { get; set; }
        public double Quantidade { get; set; }
        public string CodigoMotivo { get; set; }
        public string DescricaoMotivo { get; set; }
        public string NomeConcorrente { get; set; }
        public double PrecoConcorrente { get; set; }
        public double PrecoVenda { get; set; }
    }
}
