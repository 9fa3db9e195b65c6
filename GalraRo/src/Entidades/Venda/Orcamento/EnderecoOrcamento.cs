/*
 * Maps a quote address from JSON onto the shared address model. The selection setters also record
 * the matching classification. The code, name and abbreviation setters fill Cidade and Estado in
 * any order without losing data. Members with only a setter are read from JSON but are not written
 * back out.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using GalraRo.Comum;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Transporte;

namespace GalraRo.Entidades.Venda.Orcamento
{
    /// <summary>
    /// Quote address as exchanged in JSON, where the "Selecionado*" flags mark chosen roles and the
    /// plain flags mark allowed ones.
    /// </summary>
    public class EnderecoOrcamento : Endereco
    {
        bool _cobranca;
        bool _entrega;
        bool _faturamento;
        /// <summary>
        /// True adds Cobranca to Classificacoes once, creating the list if needed; false clears the
        /// flag but leaves the classification in the list.
        /// </summary>
        [JsonProperty("SelecionadoCobranca")]
        public bool Cobranca { get => _cobranca; set { _cobranca = value; Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>(); if (value && Classificacoes.All(c => c != TipoClassificacaoEndereco.Cobranca)) Classificacoes.Add(TipoClassificacaoEndereco.Cobranca); } }
        /// <summary>
        /// Builds a new Cidade from the code and keeps a name already set, so a "cidade" value read
        /// before "oidcidade" is not lost.
        /// </summary>
        [JsonProperty("oidcidade")]
        public int CodigoCidade { set { var nome = Cidade?.Nome; Cidade = new Cidade(value); if (nome != null) Cidade.Nome = nome; } }
        [JsonProperty("oidestado")]
        public int CodigoEstado { set { var sigla = Estado?.Sigla; Estado = new Estado(value); if (sigla != null) Estado.Sigla = sigla; } }
        /// <summary>
        /// Hides the base Cor, so JSON and code holding this type set this property, not the base
        /// one.
        /// </summary>
        [JsonProperty("cor")]
        public new string Cor { get; set; }
        [JsonProperty("SelecionadoEntrega")]
        public bool Entrega { get => _entrega; set { _entrega = value; Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>(); if (value && Classificacoes.All(c => c != TipoClassificacaoEndereco.Entrega)) Classificacoes.Add(TipoClassificacaoEndereco.Entrega); } }
        [JsonProperty("SelecionadoFaturamento")]
        public bool Faturamento { get => _faturamento; set { _faturamento = value; Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>(); if (value && Classificacoes.All(c => c != TipoClassificacaoEndereco.Faturamento)) Classificacoes.Add(TipoClassificacaoEndereco.Faturamento); } }
        [JsonProperty("cidade")]
        public string NomeCidade { set { Cidade = Cidade ?? new Cidade(); Cidade.Nome = value; } }
        [JsonProperty("cobranca")]
        public bool PermitirCobranca { get; set; }
        [JsonProperty("entrega")]
        public bool PermitirEntrega { get; set; }
        [JsonProperty("faturamento")]
        public bool PermitirFaturamento { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Sets the abbreviation on the current Estado, creating one when it is absent; a later
        /// CodigoEstado keeps that abbreviation.
        /// </summary>
        [JsonProperty("uf")]
        public string Uf { set { Estado = Estado ?? new Estado(); Estado.Sigla = value; } }
    }
}
