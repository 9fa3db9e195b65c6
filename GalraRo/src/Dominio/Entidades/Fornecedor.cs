/*
 * Supplier record deserialized from JSON through the product repository and rules.
 */
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class Fornecedor : DomainBase<Fornecedor, IProdutoRepository, IProdutoRules>
    {
        /// <summary>
        /// Codigo has no JsonProperty, while the JSON "oid" goes to CodigoInterno as a string, so
        /// Codigo stays 0 unless it is set in code or matched by its own name.
        /// </summary>
        public virtual int Codigo { get; set; }

        [JsonProperty("codfor")]
        public virtual string CodigoFabricante { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        [JsonProperty("razsoc")]
        public virtual string RazaoSocial { get; set; }

        [JsonProperty("oid")]
        public virtual string CodigoInterno { get; set; }

        [JsonProperty("cgc")]
        public virtual string CnpjCpf { get; set; }

        [JsonProperty("inscrestadual")]
        public virtual string InscricaoEstadual { get; set; }
    }
}
