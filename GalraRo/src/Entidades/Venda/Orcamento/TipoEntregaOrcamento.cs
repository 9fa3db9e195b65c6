/*
 * The delivery choice for one quote item: cargo, quantity, total weight and delivery codes.
 * DescricaoTipoEntrega turns the TipoEntrega code into a description through the TipoEntrega
 * repository and caches the result.
 */
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class TipoEntregaOrcamento : DomainBaseNoRules<TipoEntregaOrcamento, ITipoEntregaOrcamentoRepository>
    {
        /// <summary>
        /// Cache for DescricaoTipoEntrega; an empty value means not yet resolved.
        /// </summary>
        private string _descricaoTipoEntrega;

        [JsonProperty("carga")]
        public string Carga { get; set; }

        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("idobjetoitem")]
        public int CodigoObjetoItem { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        /// <summary>
        /// Returns the cache when it is non-empty. A null or empty TipoEntrega returns null without
        /// a query. A missing record, or an empty description, leaves the cache empty, so the next
        /// read queries again. Changing TipoEntrega after a successful lookup does not refresh the
        /// cached text.
        /// </summary>
        public string DescricaoTipoEntrega
        {
            get
            {
                if (!string.IsNullOrEmpty(_descricaoTipoEntrega))
                    return _descricaoTipoEntrega;

                if (string.IsNullOrEmpty(TipoEntrega))
                    return null;

                var tipoEntrega = DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>.Repository.Obter(TipoEntrega);

                return (_descricaoTipoEntrega = tipoEntrega?.Descricao);
            }
        }

        /// <summary>
        /// Mapped from the key "tipoentrega", whereas TipoEntrega comes from "entrega". The
        /// description lookup uses TipoEntrega, not this property.
        /// </summary>
        [JsonProperty("tipoentrega")]
        public string OpcaoEntrega { get; set; }

        [JsonProperty("pesototal")]
        public double PesoTotal { get; set; }

        [JsonProperty("quantidade")]
        public double Quantidade { get; set; }

        [JsonProperty("entrega")]
        public string TipoEntrega { get; set; }
    }
}
