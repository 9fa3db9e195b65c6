/*
 * Supplier entity whose fields map to short JSON keys through Newtonsoft attributes, so payloads
 * with keys such as "cgc", "codfor" and "razsoc" deserialize onto these properties.
 */
using GalraRo.Repositorios.Fornecedor;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Fornecedor
{
    public class Fornecedor : DomainBaseNoRules<Fornecedor, IFornecedorRepository>
    {
        [JsonProperty("cgc")]
        public virtual string CnpjCpf { get; set; }

        /// <summary>
        /// This property has no JsonProperty, so Newtonsoft serializes it under its own property
        /// name.
        /// </summary>
        public virtual int Codigo { get; set; }

        [JsonProperty("codfor")]
        public virtual string CodigoFabricante { get; set; }

        [JsonProperty("oid")]
        public virtual string CodigoInterno { get; set; }

        [JsonProperty("inscrestadual")]
        public virtual string InscricaoEstadual { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        [JsonProperty("razsoc")]
        public virtual string RazaoSocial { get; set; }
    }
}
