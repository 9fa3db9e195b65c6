/*
 * Reserved-lot row whose box counts are derived from its quantities and whose situation text is
 * looked up from the SituacaoVenda enum.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;

namespace GalraRo.Produto.Contratos.Lote
{
  public class LoteReservadoProdutoConsultaContract : ContractBase
  {
    /// <summary>
    /// Divides Quantidade by QuantidadeMinimaVendaEstoque, falling back to
    /// QuantidadeMinimaVendaProduto when the first is not positive. For example, 24 over 6 gives 4.
    /// When neither divisor is positive it returns 1, even if Quantidade is 0.
    /// </summary>
    public double Caixas
    {
      get
      {
        if (QuantidadeMinimaVendaEstoque > 0)
          return (Quantidade / QuantidadeMinimaVendaEstoque);
        if (QuantidadeMinimaVendaProduto > 0)
          return (Quantidade / QuantidadeMinimaVendaProduto);
        return 1;
      }
    }
    /// <summary>
    /// Applies the same divisor rule and fallback to 1, using Reservado instead of Quantidade.
    /// </summary>
    public double CaixasReservado
    {
      get
      {
        if (QuantidadeMinimaVendaEstoque > 0)
          return (Reservado / QuantidadeMinimaVendaEstoque);
        if (QuantidadeMinimaVendaProduto > 0)
          return (Reservado / QuantidadeMinimaVendaProduto);
        return 1;
      }
    }

    /// <summary>
    /// Looks up the SituacaoVenda description through EnumHelper, passing the current member's name
    /// as a string.
    /// </summary>
    public virtual string DescricaoSituacao
    {
      get { return EnumHelper.GetItemDescription(typeof(SituacaoVenda), Situacao.ToString()); }
    }

    public string Filial { get; set; }

    public string FilialRetirada { get; set; }

    public string FilialTransferencia { get; set; }

    public string Lote { get; set; }

    public int Pedido { get; set; }

    public double Quantidade { get; set; }

    public double QuantidadeMinimaVendaEstoque { get; set; }

    public double QuantidadeMinimaVendaProduto { get; set; }

    public double Reservado { get; set; }

    public SituacaoVenda Situacao { get; set; }

    public string Vendedor { get; set; }
  }
}
