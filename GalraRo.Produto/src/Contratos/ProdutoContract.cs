/*
 * Full product record covering codes, descriptions, supplier and class data, fiscal fields, costs,
 * prices, stock quantities, images and other references. Several properties carry Map source
 * paths, and a few numbers have a separate Formatado string companion. Many optional numbers are
 * nullable so that an unset value differs from zero. Others, such as Preco and the stock
 * quantities, default to 0.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Produto.Contratos
{
  public class ProdutoContract : ContractBase
  {
    /// <summary>
    /// Nullable enum that is null when no action is set. It is separate from the plain bool
    /// Repetido further down.
    /// </summary>
    public AcaoProdutoRepetido? AcaoProdutoRepetido { get; set; }

    public double? AliquotaICMS { get; set; }

    public string Ambiente { get; set; }

    public string BloqueiaProduto { get; set; }

    /// <summary>
    /// Classe and CodigoClasse both come from the Classe object, tagged Descricao and Codigo
    /// respectively.
    /// </summary>
    [Map("Classe.Descricao")]
    public string Classe { get; set; }

    public string ClassificacaoFiscal { get; set; }

    public string Codigo { get; set; }

    public string CodigoBarrasEmbalagem { get; set; }

    public string CodigoCEST { get; set; }

    [Map("Classe.Codigo")]
    public string CodigoClasse { get; set; }

    public string CodigoColecao { get; set; }

    /// <summary>
    /// An int here, while most codes in this contract are strings.
    /// </summary>
    [Map("Disponibilidade.Codigo")]
    public int CodigoDisponibilidade { get; set; }

    public string CodigoFabricante { get; set; }

    public string CodigoFoc { get; set; }

    /// <summary>
    /// CodigoFornecedor, CpfCnpjFornecedor and NomeFornecedor are tagged with Codigo, CnpjCpf and
    /// Nome of the Fornecedor object.
    /// </summary>
    [Map("Fornecedor.Codigo")]
    public string CodigoFornecedor { get; set; }

    public string CodigoInterno { get; set; }

    public string CodigoMaq { get; set; }

    public string CodigoMensagem { get; set; }

    public string CodigoNatureza { get; set; }

    public string CodigoNCM { get; set; }

    public string CodigoProduto { get; set; }

    public double? ComissaoVenda { get; set; }

    /// <summary>
    /// Stored independently of ComissaoVenda, so setting one does not update the other. The same
    /// holds for FatorConversaoFormatado and QuantidadeMinimaVendaFormatado.
    /// </summary>
    public string ComissaoVendaFormatado { get; set; }

    public int ControleLote { get; set; }

    public string Cor { get; set; }

    /// <summary>
    /// A full color contract, unlike the plain string Cor above it.
    /// </summary>
    public CorProdutoContract CorTinta { get; set; }

    [Map("Fornecedor.CnpjCpf")]
    public string CpfCnpjFornecedor { get; set; }

    public double? Custo1 { get; set; }

    public double? Custo2 { get; set; }

    public DateTime? DataCusto { get; set; }

    public DateTime DataCadastro { get; set; }
    public DateTime? DataPrecoCompra { get; set; }
    
    /// <summary>
    /// The names are crossed: Descricao is tagged DescricaoExibicao, while DescricaoCurta is tagged
    /// with the source Descricao. The property named Descricao is therefore not fed from the
    /// source's Descricao.
    /// </summary>
    [Map("DescricaoExibicao")]
    public string Descricao { get; set; }
    
    public string DescricaoLonga { get; set; }

    [Map("Descricao")]
    public string DescricaoCurta { get; set; }

    [Map("Disponibilidade.Nome")]
    public string DescricaoDisponibilidade { get; set; }

    /// <summary>
    /// These day fields are strings, unlike the DateTime dates above.
    /// </summary>
    public string DiasImportacao { get; set; }

    public string DiaUltCom { get; set; }

    public string DiaUltEnt { get; set; }

    public string DiaUltVen { get; set; }

    public string DigitoVerificador { get; set; }

    public bool ExisteImagem { get; set; }

    public double? FatorConversao { get; set; }

    public string FatorConversaoFormatado { get; set; }

    public double? FatorImportacao { get; set; }
    
    public bool? FlagEtiqueta { get; set; }

    /// <summary>
    /// Imagens and OutrasReferencias are lists that stay null until they are assigned.
    /// </summary>
    public IList<ImagemProdutoContract> Imagens { get; set; }

    public double? IpiImportacao { get; set; }

    public string Modelo { get; set; }

    [Map("Fornecedor.Nome")]
    public string NomeFornecedor { get; set; }

    public string NumeroLote { get; set; }

    public string NumUltSel { get; set; }

    public string Observacao { get; set; }

    public double? MarkupMinimoVenda { get; set; }
    public double? DescontoFabricante { get; set; }

    public int? ImprimirVolumeNotaFiscal { get; set; }

    public double? Volume { get; set; }

    public int? BloquearEncomenda { get; set; }
    public int? BloquearPesagem { get; set; }
    public int? PrazoEntrega { get; set; }

    public int? CodigoEmbalagem { get; set; }
    public int? CodigoComponente { get; set; }
    public int? CodigoBase { get; set; }
    
    public int? ProdutoControlado { get; set; }

    public string CodigoProdutoExterno { get; set; }

    public int? Embalagem { get; set; }

    public string Origem { get; set; }

    public IList<OutrasReferenciasContract> OutrasReferencias { get; set; }

    public int PaisOrigem { get; set; }

    public double PesoLiquido { get; set; }

    /// <summary>
    /// Preco is tagged PrecoCalculado. PrecoSemOferta and PrecoAVista are separate stored values,
    /// and nothing in this class links them to it.
    /// </summary>
    [Map("PrecoCalculado")]
    public double Preco { get; set; }

    public double PrecoAgregado { get; set; }

    public double PrecoAVista { get; set; }

    public double? PrecoCIF { get; set; }

    public double? PrecoCIF2 { get; set; }

    public double PrecoCompra { get; set; }

    public double? PrecoFOB { get; set; }
    public double? PrecoFOB2 { get; set; }

    public double PrecoSemOferta { get; set; }

    public double Quantidade { get; set; }

    public double? QuantidadeEmbalagem { get; set; }

    public double QuantidadeEstoqueCD { get; set; }

    public double QuantidadeEstoqueFilial { get; set; }

    public double QuantidadeEstoqueOutraFilial { get; set; }

    public double QuantidadeMinimaVenda { get; set; }

    public string QuantidadeMinimaVendaFormatado { get; set; }

    public double? QuantidadeMinimaVendaProduto { get; set; }

    public double? QuantidadeVolume { get; set; }

    public string Referencia { get; set; }

    public bool Repetido { get; set; }

    public string Serie { get; set; }

    /// <summary>
    /// Typed as CategoriaContract rather than SistemaTintometricoContract, and declared virtual.
    /// </summary>
    public virtual CategoriaContract SistemaTintometrico { get; set; }

    /// <summary>
    /// Five independent status strings, with no rule here tying them together.
    /// </summary>
    public string Status { get; set; }
    public string Status2 { get; set; }
    public string Status3 { get; set; }
    public string Status4 { get; set; }
    public string Status5 { get; set; }
    public int? TemEstocagem { get; set; }
    public string TextoNotaFiscal { get; set; }
    public string TextoTecnico { get; set; }

    public string Tipo { get; set; }

    public string TipoComponente { get; set; }

    public string TipoEntrega { get; set; }

    public string Unidade1 { get; set; }

    public string Unidade2 { get; set; }

    public string UnidadeAgregado { get; set; }

    public string UnidadeCompra { get; set; }

    public string VendaSemQuantidadeDisponivel { get; set; }
  }
}
