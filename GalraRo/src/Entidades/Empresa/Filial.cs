/*
 * Persisted branch record that is also shaped for JSON: Codigo, Nome and Oid serialize as filial,
 * nome and oid, while Identificador keeps its own name explicitly.
 */
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Empresa
{
    public class Filial : DomainBaseNoRules<Filial, IFilialRepository>
    {
        public virtual System.Collections.Generic.IList<Aditivo> Aditivos { get; set; }

        [JsonProperty("filial")]
        public virtual string Codigo { get; set; }

        public virtual System.Collections.Generic.IList<Comunicacao> Comunicacao { get; set; }

        public virtual Endereco Endereco { get; set; }

        [JsonProperty("Identificador")]
        public virtual string Identificador { get; set; }

        public virtual string InscricaoEstadual { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        /// <summary>
        /// Read-only and without a JsonProperty attribute, so it is serialized under its own name;
        /// "01" and "A" give "01 - A".
        /// </summary>
        public virtual string Descricao => $"{Codigo} - {Nome}";
        [JsonProperty("oid")]
        public virtual int Oid { get; set; }

        public virtual string Telefone { get; set; }
    }
}
