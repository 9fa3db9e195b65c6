/*
 * Supplier record read from JSON, holding codes, names and tax registration numbers, each bound to
 * its key by JsonProperty; IProdutoRepository.PesquisarFornecedor returns pages of these.
 */
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class Fornecedor : DomainBase<Fornecedor, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        /// <summary>
        /// Reads the codfor key, the same key that Produto.CodigoFornecedor maps.
        /// </summary>
        [JsonProperty("codfor")]
        public string CodigoFabricante { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("razsoc")]
        public string RazaoSocial { get; set; }

        [JsonProperty("oid")]
        public string CodigoInterno { get; set; }
        #region Atributos

        /// <summary>
        /// Holds the cgc value as a plain string; no format check is done here.
        /// </summary>
        [JsonProperty("cgc")]
        public string CnpjCpf { get; set; }

        [JsonProperty("inscrestadual")]
        public string InscricaoEstadual { get; set; }

        #endregion

        #endregion
    }
}
