/*
 * Per-branch stock snapshot held in ProdutoFiliaisContract.Estoques; it is marked Serializable,
 * its members are virtual, and it does not derive from ContractBase.
 */
using System;

namespace GalraRo.Produto.Contratos.Estoque
{
  [Serializable]
  public class EstoqueFilialBasicoContract
  {
    public virtual string CodigoFilial { get; set; }

    public virtual double Quantidade { get; set; }

    public virtual double QuantidadeReservada { get; set; }

    public virtual double QuantidadePedida { get; set; }

    public virtual double QuantidadeDisponivel { get; set; }

    /// <summary>
    /// This is the only nullable quantity, so null here is distinct from a zero difference.
    /// </summary>
    public virtual double? QuantidadeDiferenca { get; set; }

    public virtual double QuantidadePedidoFornecedor { get; set; }
  }
}
