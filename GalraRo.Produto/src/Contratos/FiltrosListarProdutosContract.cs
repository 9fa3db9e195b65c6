/*
 * Filter for product searches, which IEstoqueService.ConsultarReservasProduto also takes. It
 * extends PesquisaPadraoContract with text, code, branch, budget and supplier criteria.
 */
using GalraRo.Comum.Contratos;
using System.Collections.Generic;

namespace GalraRo.Produto.Contratos
{
  public class FiltrosListarProdutosContract : PesquisaPadraoContract
  {
    /// <summary>
    /// AreaVenda and AtualizarHistorico are nullable, so null can stand for not supplied. The plain
    /// bool flags further down default to false instead.
    /// </summary>
    public int? AreaVenda { get; set; }

    public bool? AtualizarHistorico { get; set; }

    public string Classe { get; set; }

    public string ClasseProduto { get; set; }

    public string Codigo { get; set; }

    public string CodigoFabricante { get; set; }

    public string CodigoFilial { get; set; }

    public string CodigosFilialOrcamento { get; set; }

    public string Descricao { get; set; }

    /// <summary>
    /// A list of codes that stays null until it is assigned.
    /// </summary>
    public List<string> Disponibilidade { get; set; }

    public string Fornecedor { get; set; }

    public string IdentificadorOrcamento { get; set; }

    public string ModeloProduto { get; set; }

    public string NomeFornecedor { get; set; }

    public int OidUsuario { get; set; }

    public string Ordem { get; set; }

    public bool ProdutoEmTransito { get; set; }

    public string ProdutoFinal { get; set; }

    public bool ProdutoOferta { get; set; }

    public string Referencia { get; set; }

    public string SistemaTintometrico { get; set; }

    public string TextoTecnico { get; set; }

    public string Uf { get; set; }
  }
}
