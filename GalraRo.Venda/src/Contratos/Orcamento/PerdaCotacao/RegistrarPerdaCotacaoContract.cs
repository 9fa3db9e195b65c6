using GalraRo.Core;
using GalraRo.Core.Reflection;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento.PerdaCotacao
{
    /// <summary>
    /// The data of the loss registration screen: the quote, its client, the selected product and
    /// the losses already recorded.
    /// </summary>
    public class RegistrarPerdaCotacaoContract : ContractBase
    {
        public int? Numero { get; set; }
        [Map("Cliente.Codigo")]
        public int CodigoCliente { get; set; }
        [Map("Cliente.Nome")]
        public string NomeCliente { get; set; }
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public double Quantidade { get; set; }
        public double PrecoVenda { get; set; }
        public IList<PerdaCotacaoContract> PerdaCotacao { get; set; }
    }
}
