/*
 * Freight data for a quote, with load, ticket, total weight, value and delivery type code bound to
 * lowercase JSON keys. DescricaoTipoEntrega turns the delivery type code into its description
 * through the TipoEntrega repository and keeps it in a private field.
 */
using Newtonsoft.Json;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using TipoEntregaEntidade = GalraRo.Entidades.Venda.Orcamento.TipoEntrega;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class Frete : DomainBaseNoRules<Frete, IFreteRepository>
    {
        string _descricaoTipoEntrega;

        [JsonProperty("carga")]
        public string Carga { get; set; }

        public string DescricaoTipoEntrega
        {
            get
            {
                // Only a non-empty description is cached; a missing type or empty description
                // triggers a new lookup on every read.
                if (!string.IsNullOrEmpty(_descricaoTipoEntrega)) return _descricaoTipoEntrega;

                if (string.IsNullOrEmpty(TipoEntrega)) return null;

                TipoEntregaEntidade tipoEntrega = TipoEntregaEntidade.Repository.Obter(TipoEntrega);

                // Changing TipoEntrega after a description is cached does not refresh it.
                return tipoEntrega == null ? null : (_descricaoTipoEntrega = tipoEntrega.Descricao);
            }
        }

        [JsonProperty("pesototal")]
        public double PesoTotal { get; set; }

        [JsonProperty("ticket")]
        public string Ticket { get; set; }

        [JsonProperty("tipoentrega")]
        public string TipoEntrega { get; set; }

        [JsonProperty("valor")]
        public double Valor { get; set; }
    }
}
