/*
 * Describes one line item of a quote as a set of settable properties. Many of them carry a Map
 * attribute naming a dotted path such as Produto.CodPro or TipoEntrega.Codigo, tying the property
 * to a member of a nested object, while the rest carry no path. Items can nest through Itens, so a
 * line can hold sub-items of the same type.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Comum.Enum;
using System;
using System.Collections.Generic;


namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ItemOrcamentoContract
    {
        /// <summary>
        /// Tagged with the parent quote's path, so the item points back to its quote by the string
        /// identifier rather than by the numeric Identificador below.
        /// </summary>
        [Map("Orcamento.IdentificadorOrcamento")]
        public string IdentificadorOrcamento { get; set; }
        public int Identificador { get; set; }
        public int Index { get; set; }
        public string Unidade { get; set; }
        /// <summary>
        /// TipoEntrega and DescricaoTipoEntrega further down both name TipoEntrega.Descricao, so
        /// they carry the same path; changing one tag leaves the other as it is.
        /// </summary>
        [Map("TipoEntrega.Descricao")]
        public string TipoEntrega { get; set; }
        public string CodigoFilialRetirada { get; set; }
        [Map("FilialRetirada.Descricao")]
        public string FilialRetirada { get; set; }
        public string CodigoFilialTransferencia { get; set; }
        [Map("FilialTransferencia.Descricao")]
        public string FilialTransferencia { get; set; }
        public string DescricaoTipoFaturamento { get; set; }
        /// <summary>
        /// Nullable, so null means no billing type was set; DescricaoTipoFaturamento is a separate
        /// text field and is not derived from it here.
        /// </summary>
        public TiposFaturamentoItemOrcamento? TipoFaturamento { get; set; }
        public string Carga { get; set; }
        public double Quantidade { get; set; }
        public double Peso { get; set; }
        public string Lote { get; set; }
        public double QuantidadeEstoque { get; set; }
        public string QuantidadeEstoqueFormatado { get; set; }
        [Map("Produto.TextoTecnico")]
        public string TextoTecnico { get; set; }
        public double AliquotaIPI { get; set; }
        public double ValorIPI { get; set; }
        public double ValorTotal { get; set; }
        public string PedidoCompraCliente { get; set; }
        [Map("Produto.CodPro")]
        public string CodigoProduto { get; set; }
        [Map("Produto.Unidade1")]
        public string UnidadeProduto { get; set; }
        [Map("Produto.Unidade2")]
        public string UnidadeProduto2 { get; set; }
        [Map("Produto.CodigoFabricante")]
        public string CodigoFabricante { get; set; }
        [Map("Produto.Referencia")]
        public string ReferenciaProduto { get; set; }
        [Map("Produto.Descricao")]
        public string DescricaoProduto { get; set; }
        /// <summary>
        /// PrecoProduto is a double with a separate string counterpart PrecoProdutoFormatado;
        /// neither is computed from the other in this class, so both need setting.
        /// </summary>
        public double PrecoProduto { get; set; }
        public string PrecoProdutoFormatado { get; set; }
        [Map("Produto.Modelo")]
        public string ModeloProduto { get; set; }
        /// <summary>
        /// ClasseProduto follows Produto.Classe.Descricao, while Classe further down follows a
        /// top-level Classe.Descricao path; the two can hold different values.
        /// </summary>
        [Map("Produto.Classe.Descricao")]
        public string ClasseProduto { get; set; }
        [Map("Produto.Fornecedor.Codigo")]
        public string CodigoFornecedor { get; set; }
        [Map("Produto.Fornecedor.Nome")]
        public string Fornecedor { get; set; }
        [Map("Produto.DescricaoDisponibilidade")]
        public string DescricaoDisponibilidade { get; set; }
        [Map("Produto.Status")]
        public string StatusProduto { get; set; }
        public string IdentificadorErro { get; set; }
        /// <summary>
        /// PrecoAVista is typed as string even though it sits among numeric product values, next to
        /// its own formatted string sibling.
        /// </summary>
        [Map("Produto.PrecoAVista")]
        public string PrecoAVista { get; set; }
        [Map("Produto.PrecoAVistaFormatado")]
        public string PrecoAVistaFormatado { get; set; }
        /// <summary>
        /// Each numeric product value in this group has a string sibling tagged with the same path
        /// plus Formatado; both are filled from Produto and are independent properties.
        /// </summary>
        [Map("Produto.QuantidadeMinimaVenda")]
        public double QuantidadeMinimaVenda { get; set; }
        [Map("Produto.QuantidadeMinimaVendaFormatado")]
        public string QuantidadeMinimaVendaFormatado { get; set; }
        [Map("Produto.ComissaoVenda")]
        public double ComissaoVenda { get; set; }
        [Map("Produto.ComissaoVendaFormatado")]
        public string ComissaoVendaFormatado { get; set; }
        [Map("Produto.FatorConversao")]
        public double FatorConversao { get; set; }
        [Map("Produto.FatorConversaoFormatado")]
        public string FatorConversaoFormatado { get; set; }
        public bool DespesasInclusas { get; set; }
        public string Ambiente { get; set; }
        [Map("TipoEntrega.Codigo")]
        public string CodigoTipoEntrega { get; set; }
        [Map("TipoEntrega.Descricao")]
        public string DescricaoTipoEntrega { get; set; }
        /// <summary>
        /// Both delivery dates are nullable, so null means no date rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DataPrevisaoEntrega { get; set; }
        public DateTime? DataMarcadaEntrega { get; set; }
        public TurnosEntrega? TurnoEntrega { get; set; }
        public string DescricaoTurnoEntrega { get; set; }
        public bool EntregaPosterior { get; set; }
        public bool VendaSobEncomenda { get; set; }
        /// <summary>
        /// Nullable bool gives three states: true, false, or not answered.
        /// </summary>
        public bool? AdquirirQuantidadeTotal { get; set; }
        public bool ProdutoForaEstoque { get; set; }
        public double ValorSubstituicao { get; set; }
        public string Cor { get; set; }
        /// <summary>
        /// PossuiSubItens is a plain flag; nothing here keeps it in step with whether Itens holds
        /// entries.
        /// </summary>
        public bool PossuiSubItens { get; set; }
        public int? CodigoTinta { get; set; }
        public string DescricaoCorTinta { get; set; }
        public double? PrecoTinta { get; set; }
        [Map("Classe.Descricao")]
        public string Classe { get; set; }
        /// <summary>
        /// Recursive list of the same type; as a reference property it is null until set, so check
        /// it before iterating.
        /// </summary>
        public List<ItemOrcamentoContract> Itens { get; set; }
        /// <summary>
        /// These nullable lot and reservation values stay null when not filled, which is distinct
        /// from zero.
        /// </summary>
        public bool? ControleLote { get; set; }
        public double? QuantidadeReservada { get; set; }
        public double? QuantidadeFaltante { get; set; }
        /// <summary>
        /// The image list is taken from the product's Imagens path rather than stored per item.
        /// </summary>
        [Map("Produto.Imagens")]
        public IList<ImagemProdutoContract> Imagens { get; set; }
        public TipoVendaSobEncomenda? TipoVendaSobEncomenda { get; set; }

    }
}
