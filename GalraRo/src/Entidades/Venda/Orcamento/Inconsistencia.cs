/*
 * A quote inconsistency read from JSON, carrying code, colour, module, type, user and release
 * messages, and flags for authorization and a mandatory reason. DescricaoTipo derives the readable
 * type text from Tipo, and MensagemUsuario normalises line breaks on every set.
 */
using System;
using Newtonsoft.Json;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Core.Enums;
using GalraRo.Venda;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class Inconsistencia : DomainBaseNoRules<Inconsistencia, IOrcamentoRepository>
    {
        /// <summary>
        /// Backing field for MensagemUsuario, holding the text as already normalised.
        /// </summary>
        string _mensagemUsuario;
        [JsonProperty("autorizado")]
        public bool Autorizado { get; set; }

        [JsonProperty("idinconsistencia")]
        public string Codigo { get; set; }

        [JsonProperty("cor")]
        public string Cor { get; set; }
        
        /// <summary>
        /// Tipo.ToString() yields the enum member name, which EnumHelper uses to look up that
        /// member's description.
        /// </summary>
        public string DescricaoTipo { get => EnumHelper.GetItemDescription(typeof(TipoInconsistenciaOrcamento), Tipo.ToString()); }
        
        [JsonProperty("mensagemliberacao")]
        public string MensagemLiberacao { get; set; }

        /// <summary>
        /// Carriage returns and form feeds are dropped and line feeds become "&lt;br&gt;" for HTML
        /// display; a null value stays null.
        /// </summary>
        [JsonProperty("mensagemusuario")]
        public string MensagemUsuario { get => _mensagemUsuario; set => _mensagemUsuario = value?.Replace('\r'.ToString(), string.Empty).Replace('\n'.ToString(), "<br>").Replace('\f'.ToString(), string.Empty); }

        [JsonProperty("modulo")]
        public string Modulo { get; set; }

        [JsonProperty("motivoobrigatorio")]
        public bool MotivoObrigatorio { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Json.NET serializes it under its own name "Resposta".
        /// </summary>
        public bool Resposta { get; set; }

        /// <summary>
        /// The key "tipoiconsistencia" must match the incoming JSON exactly for Tipo to be filled.
        /// </summary>
        [JsonProperty("tipoiconsistencia")]
        public TipoInconsistenciaOrcamento Tipo { get; set; }
    }
}
