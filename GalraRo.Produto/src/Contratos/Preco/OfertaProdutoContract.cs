/*
 * Product offer with dates, sale area, branch prices, payment forms and quantities. Several Map
 * tags name an OriginTypeName, ProdutoPromocao or Oferta, next to the source path.
 */
using System;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System.Collections.Generic;

namespace GalraRo.Produto.Contratos.Preco
{
  public class OfertaProdutoContract : ContractBase
  {
    public int Codigo { get; set; }

    /// <summary>
    /// Nullable, unlike the plain int Codigo and CodigoPromocao.
    /// </summary>
    [Map("AreaVenda.Codigo")]
    public int? CodigoAreaVenda { get; set; }
    [Map("Promocao.Termino", OriginTypeName = "ProdutoPromocao")]
    public DateTime DataFinal { get; set; }

    [Map("Promocao.Inicio", OriginTypeName = "ProdutoPromocao")]
    public DateTime DataInicial { get; set; }

    [Map("Promocao.Nome", OriginTypeName = "ProdutoPromocao")]
    public string Descricao { get; set; }

    /// <summary>
    /// This path goes through AreaVenda twice: AreaVenda.AreaVenda.Nome.
    /// </summary>
    [Map("AreaVenda.AreaVenda.Nome")]
    public string DescricaoAreaVenda { get; set; }

    /// <summary>
    /// Filiais carries two Map tags: Promocao.Filiais for ProdutoPromocao and OfertasFiliais for
    /// Oferta. Each origin type therefore has its own path for this list.
    /// </summary>
    [Map("Promocao.Filiais", OriginTypeName = "ProdutoPromocao")]
    [Map("OfertasFiliais", OriginTypeName = "Oferta")]
    public IList<OfertaFilialContract> Filiais { get; set; }

    [Map("Promocao.FormasPagamento", OriginTypeName = "ProdutoPromocao")]
    public IList<FormaPagamentoOfertaContract> FormasPagamento { get; set; }

    public double Preco { get; set; }

    /// <summary>
    /// Tagged PrecoOriginal, so the property name differs from its source path.
    /// </summary>
    [Map("PrecoOriginal")]
    public double PrecoProduto { get; set; }

    public double QuantidadeDisponivel { get; set; }

    public double QuantidadeOfertada { get; set; }

    public double QuantidadeReserva { get; set; }

    public double QuantidadeVendida { get; set; }

    public string Unidade { get; set; }
    [Map("Promocao.Codigo")]
    public int CodigoPromocao { get; set; }
  }
}
