/*
 * Entity read through its own repository with no rules attached. Codigo and Nome are bound to the
 * JSON keys "oid" and "nome", while CpfCnpj and Observacao keep their property names when
 * serialized.
 */
using Newtonsoft.Json;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class Autorizado : DomainBaseNoRules<Autorizado, IAutorizadoRepository>
    {
        [JsonProperty("oid")]
        public int Codigo { get; set; }

        public string CpfCnpj { get; set; }
        
        [JsonProperty("nome")]
        public string Nome { get; set; }

        public string Observacao { get; set; }
    }
}
