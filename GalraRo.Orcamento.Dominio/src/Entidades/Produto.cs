/*
 * Product record deserialized from the keys set by JsonProperty and tied to IProdutoRepository and
 * IProdutoRules by its base type's arguments. IProdutoRepository returns it singly by code or in
 * PageMessage pages for searches, aggregates and similars. Several decimal values have a read-only
 * Formatado twin that turns the number into text using the current culture.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
	public class Produto : DomainBase<Produto, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("codpro")]
        public string Codigo { get; set; }

	    /// <summary>
	    /// Here the key is the property's own name, CodigoProduto, so this value is kept apart from
	    /// Codigo, which is read from codpro.
	    /// </summary>
	    [JsonProperty("CodigoProduto")]
        public string CodigoProduto { get; set; }

        [JsonProperty("codinterno")]
        public string Referencia { get; set; }

        [JsonProperty("descr")]
        public string Descricao { get; set; }

        [JsonProperty("precoven")]
        public decimal Preco { get; set; }

        [JsonProperty("modelo")]
        public string Modelo { get; set; }

        [JsonProperty("codfor")]
        public string CodigoFornecedor { get; set; }

        [JsonProperty("nomefor")]
        public string Fornecedor { get; set; }

        [JsonProperty("clasprod")]
        public string Classe { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("precovista")]
        public decimal PrecoAVista { get; set; }

        /// <summary>
        /// Read-only and without JsonProperty, so Json.NET writes it under its own name and cannot
        /// set it when reading. "C2" formats as currency with two decimals in the current culture;
        /// for example, 12.5 shows as R$ 12,50 under pt-BR.
        /// </summary>
        public string PrecoAVistaFormatado
        {
            get { return PrecoAVista.ToString("C2"); }
        }

        [JsonProperty("unid1")]
        public string Unidade1 { get; set; }

        [JsonProperty("unid2")]
        public string Unidade2 { get; set; }

        [JsonProperty("quantidade")]
        public int Quantidade { get; set; }

        [JsonProperty("descdisponibilidade")]
        public string DescricaoDisponibilidade { get; set; }

        [JsonProperty("codprofabricante")]
        public string CodigoFabricante { get; set; }

        [JsonProperty("preco")]
        public decimal PrecoAgregado { get; set; }

        [JsonProperty("und")]
        public string UnidadeAgregado { get; set; }

        [JsonProperty("qtdminimavenda")]
        public decimal QuantidadeMinimaVenda { get; set; }

        /// <summary>
        /// "N2" gives two decimals with group separators, so 1234.5 becomes 1,234.50 under an
        /// English culture; the two Formatado properties below use the same pattern.
        /// </summary>
        public string QuantidadeMinimaVendaFormatado
        {
            get { return QuantidadeMinimaVenda.ToString("N2"); }
        }

        [JsonProperty("comisvenda")]
        public decimal ComissaoVenda { get; set; }

        public string ComissaoVendaFormatado
        {
            get { return ComissaoVenda.ToString("N2"); }
        }

        /// <summary>
        /// Has no JsonProperty, so Json.NET matches it only by the name TextoTecnico.
        /// </summary>
        public string TextoTecnico { get; set; }

        [JsonProperty("faconv")]
        public decimal FatorConversao { get; set; }

        public string FatorConversaoFormatado
        {
            get { return FatorConversao.ToString("N2"); }
        }
        #endregion
    }
}
