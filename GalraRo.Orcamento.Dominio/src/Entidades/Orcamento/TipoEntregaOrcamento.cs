/*
 * Describes one delivery line of a quote, filled from JSON, with a description that is looked up
 * lazily from the TipoEntrega code through the static TipoEntrega repository.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class TipoEntregaOrcamento : DomainBaseNoRules<TipoEntregaOrcamento, ITipoEntregaOrcamentoRepository>
    {
        private string _descricaoTipoEntrega;

        [JsonProperty("codigo")]
        public long Codigo { get; set; }

        [JsonProperty("idobjetoitem")]
        public int CodigoObjetoItem { get; set; }
        
        [JsonProperty("descricao")]
        public string Descricao { get; set; }
        
        [JsonProperty("quantidade")]
        public double Quantidade { get; set; }
        
        [JsonProperty("entrega")]
        public string TipoEntrega { get; set; }
        
        public string DescricaoTipoEntrega
        {
            get
            {
                // A looked-up description is cached in _descricaoTipoEntrega, so a later change to
                // TipoEntrega does not refresh it.
                if (!string.IsNullOrEmpty(_descricaoTipoEntrega))
                    return _descricaoTipoEntrega;

                if (string.IsNullOrEmpty(TipoEntrega))
                    return null;

                var tipoEntrega = DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>.Repository.Obter(TipoEntrega);
                
                // A missing record is not cached, so each later read queries the repository again.
                if (tipoEntrega == null)
                    return null;
                
                return _descricaoTipoEntrega = tipoEntrega.Descricao;
            }
        }

        [JsonProperty("tipoentrega")]
        public string OpcaoEntrega { get; set; }

        [JsonProperty("carga")]
        public string Carga { get; set; }

        [JsonProperty("pesototal")]
        public double PesoTotal { get; set; }
    }
}
