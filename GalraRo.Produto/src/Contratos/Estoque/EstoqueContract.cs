/*
 * Stock figures for one product at one branch, returned in pages by IEstoqueService.Consultar.
 * Unlike most contracts here, it does not derive from ContractBase.
 */
using GalraRo.Core.Reflection;

namespace GalraRo.Produto.Contratos.Estoque
{
  public class EstoqueContract
  {
    public string Codigo { get; set; }

    public string Descricao { get; set; }

    public string Filial { get; set; }

    public decimal PedidosFornecedor { get; set; }

    public decimal QtdeNaoEntregueExpedicao { get; set; }

    /// <summary>
    /// Quantities are decimal except QuantidadeRMA, which is a double, so arithmetic that mixes
    /// them needs an explicit conversion.
    /// </summary>
    public decimal Quantidade { get; set; }

    public decimal QuantidadeDisponivel { get; set; }

    public decimal QuantidadeDisponivelLote { get; set; }

    public decimal QuantidadeEmTransito { get; set; }

    public decimal QuantidadeNaoEntregueFutura { get; set; }

    public decimal QuantidadeReservado { get; set; }

    public double QuantidadeRMA { get; set; }

    public string R { get; set; }

    public string T { get; set; }
  }
}
