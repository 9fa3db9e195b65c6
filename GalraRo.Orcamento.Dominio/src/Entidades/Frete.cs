/*
 * Freight data read from JSON. DescricaoTipoEntrega turns the TipoEntrega code into its
 * description through the TipoEntrega repository and keeps the result on this instance.
 */
using Newtonsoft.Json;


using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class Frete : DomainBaseNoRules<Frete, IFreteRepository>
    {
        #region Propriedades
        [JsonProperty("tipoentrega")]
        public string TipoEntrega { get; set; }

        /// <summary>
        /// Cached description. A null or empty value means "not fetched yet", so a type whose
        /// description is empty is looked up again on every read.
        /// </summary>
        private string _descricaoTipoEntrega = null;

        public string DescricaoTipoEntrega
        {
            get
            {
                if (!string.IsNullOrEmpty(_descricaoTipoEntrega))
                {
                    return _descricaoTipoEntrega;
                }

                // Without a delivery type code there is nothing to look up, so the repository is
                // not touched.
                if (string.IsNullOrEmpty(TipoEntrega)) return null;

                TipoEntrega tipoEntrega = DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>.Repository.Obter(TipoEntrega);
                // A code the repository does not find is not cached, so each later read queries
                // again.
                if (tipoEntrega == null)
                    return null;

                return _descricaoTipoEntrega = tipoEntrega.Descricao;
            }
        }

        [JsonProperty("ticket")]
        public string Ticket { get; set; }

        [JsonProperty("carga")]
        public string Carga { get; set; }

        [JsonProperty("pesototal")]
        public double PesoTotal { get; set; }

        [JsonProperty("valor")]
        public double Valor { get; set; }
        #endregion
    }
}
