/*
 * Segmento is a named segment read from the JSON keys oid and nome, listed by
 * IClienteRepository.ListarSegmentos.
 */
using GalraRo.Regras.Cliente;
using GalraRo.Repositorios.Cliente;
using Newtonsoft.Json;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Cliente
{
    public class Segmento : DomainBase<Segmento, IClienteRepository, IClienteRules>
    {
        public Segmento() { }

        /// <summary>
        /// Codigo is a double, and this constructor only forwards it to SetCodigo, which assigns it
        /// unchanged.
        /// </summary>
        public Segmento(double codigo)
        {
            SetCodigo(codigo);
        }

        [JsonProperty("oid")]
        public double Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        public void SetCodigo(double codigo)
        {
            Codigo = codigo;
        }
        
    }
}
