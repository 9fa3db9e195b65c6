/*
 * Class record carried as a ContractBase-derived contract, with identity fields (Codigo, Nome,
 * Descricao) and a place in a tree through Hierarquia and Nivel.
 */
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class ClasseContract : ContractBase
  {
    public  string Atualizado { get; set; }

    public  string ClasseProduto { get; set; }

    public  string Codigo { get; set; }

    public  string Descricao { get; set; }

    public  string Hierarquia { get; set; }

    public  int Nivel { get; set; }

    public  string Nome { get; set; }

    /// <summary>
    /// The int? flags from Analitico to PagaComissaoIndicadorOferta can be null, so a flag that was
    /// never set stays distinct from an explicit 0.
    /// </summary>
    public int? Analitico { get; set; }

    public int? SaiNaLista { get; set; }

    public int? Ativa { get; set; }

    public int? Similaridade { get; set; }

    public int? PagaComissaoIndicadorOferta { get; set; }
    public string DescricaoDetalhada { get; set; }
  }
}
