/*
 * Describes one budget inconsistency read from JSON: its question id, type, color, messages,
 * module, and whether it was authorized or needs a reason. The user message is normalized for HTML
 * display as it is assigned. DescricaoTipo looks up the description attached to the current Tipo
 * enum value.
 */
using GalraRo.Core.Enums;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Inconsistencia : DomainBaseNoRules<Inconsistencia, IOrcamentoRepository>
    {
        private string _mensagemUsuario;

        [JsonProperty("idpergunta")]
        public string Codigo { get; set; }

        [JsonProperty("autorizado")]
        public bool Autorizado { get; set; }

        [JsonProperty("cor")]
        public string Cor { get; set; }

        [JsonProperty("mensagemliberacao")]
        public string MensagemLiberacao { get; set; }

        [JsonProperty("mensagemusuario")]
        public string MensagemUsuario
        {
            get { return _mensagemUsuario; }
            // Removes carriage returns and form feeds and turns each line feed into "<br>", so
            // "a\r\nb" becomes "a<br>b". A null value stays null.
            set { _mensagemUsuario = value?.Replace('\r'.ToString(), string.Empty).Replace('\n'.ToString(), "<br>").Replace('\f'.ToString(), string.Empty); }
        }

        [JsonProperty("modulo")]
        public string Modulo { get; set; }
        
        [JsonProperty("motivoobrigatorio")]
        public bool MotivoObrigatorio { get; set; }

        [JsonProperty("tipoiconsistencia")]
        public TipoInconsistenciaOrcamento Tipo { get; set; }

        /// <summary>
        /// Has no JSON name attribute, so Newtonsoft uses the property name "Resposta" itself.
        /// </summary>
        public bool Resposta { get; set; }

        public string DescricaoTipo { get { return EnumHelper.GetItemDescription(typeof(TipoInconsistenciaOrcamento), Tipo.ToString()); } }
        
    }
}
