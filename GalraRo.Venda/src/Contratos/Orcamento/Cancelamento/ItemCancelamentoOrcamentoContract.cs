/*
 * Data contract for one item in a cancellation. Product code, description and component type are
 * tied by [Map] to paths under Produto. Quantity, price, paint code and item note sit beside the
 * two selection flags Selecionado and BloquearSelecionar.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Venda.Contratos.Orcamento.Cancelamento
{
    /// <summary>
    /// An order item in a cancellation.
    /// </summary>
    public class ItemCancelamentoOrcamentoContract : ContractBase
    {
        public int Codigo { get; set; }
        [Map("Produto.Codigo")]
        public string CodigoProduto { get; set; }
        [Map("Produto.Descricao")]
        public string DescricaoProduto { get; set; }
        public string CodigoTinta { get; set; }
        [Map("Produto.TipoComponente")]
        public string TipoComponente { get; set; }
        public double Quantidade { get; set; }
        public double Preco { get; set; }
        public string ObservacaoItem { get; set; }
        public bool Selecionado { get; set; }
        public bool BloquearSelecionar { get; set; }
    }
}
