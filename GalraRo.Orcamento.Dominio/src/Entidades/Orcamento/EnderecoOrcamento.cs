/*
 * Extends the shared address type with the flags and JSON mapping used for budget addresses. The
 * write-only properties fill the inherited Cidade, Estado and Classificacoes from flat JSON
 * fields. Each city or state setter keeps whatever the other setter already wrote, so "oidcidade"
 * and "cidade", or "oidestado" and "uf", may arrive in either order. The three selection setters
 * share one pattern: they store the flag and append the matching classification type.
 */
using GalraRo.Comum.Enum;
using GalraRo.Dominio.Entidades;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class EnderecoOrcamento : Endereco
    {

        [JsonProperty("cobranca")]
        public bool PermitirCobranca { get; set; }

        [JsonProperty("faturamento")]
        public bool PermitirFaturamento { get; set; }

        [JsonProperty("entrega")]
        public bool PermitirEntrega { get; set; }

        [JsonProperty("cor")]
        public string Cor { get; set; }

        [JsonProperty("oidcidade")]
        public int CodigoCidade
        {
            // A new Cidade is built with the code each time. When one already existed, its Nome is
            // copied across, so a name read before the code is kept.
            set { Cidade = Cidade == null ? new Cidade(value) : new Cidade(value) { Nome = Cidade.Nome }; }
        }

        [JsonProperty("cidade")]
        public string NomeCidade
        {
            set {
                // Reuses the existing Cidade so that a code set earlier survives. A new one is
                // created only when none exists.
                Cidade = Cidade ?? new Cidade();
                Cidade.Nome = value; 
            } 
        }

        [JsonProperty("oidestado")]
        public int CodigoEstado
        {
            // Same rule as CodigoCidade: each call builds a fresh Estado with the code and keeps
            // any Sigla already read.
            set { Estado = Estado == null ? new Estado(value) : new Estado(value) { Sigla = Estado.Sigla }; }
        }

        [JsonProperty("uf")]
        public string Uf
        {
            set
            {
                Estado = Estado ?? new Estado();
                Estado.Sigla = value;
            }
        }

        /// <summary>
        /// Each "Selecionado" setter set to true also adds its type to Classificacoes, once only.
        /// </summary>
        private bool _cobranca;
        [JsonProperty("SelecionadoCobranca")]
        public bool Cobranca
        {
            get { return _cobranca; }
            set
            {
                _cobranca = value;
                Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>();
                // Setting false only clears the flag. A type added by an earlier true stays in
                // Classificacoes.
                if (value && Classificacoes.All(c=> c != TipoClassificacaoEndereco.Cobranca))
                {
                    Classificacoes.Add(TipoClassificacaoEndereco.Cobranca);
                }
            }
        }

        private bool _entrega;
        [JsonProperty("SelecionadoEntrega")]
        public bool Entrega
        {
            get { return _entrega; }
            set
            {
                _entrega = value;
                Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>();
                // Same pattern as Cobranca: the list is created on first use and the type is added
                // at most once.
                if (value && Classificacoes.All(c => c != TipoClassificacaoEndereco.Entrega))
                {
                    Classificacoes.Add(TipoClassificacaoEndereco.Entrega);
                }
            }
        }

        private bool _faturamento;
        [JsonProperty("SelecionadoFaturamento")]
        public bool Faturamento
        {
            get { return _faturamento; }
            set
            {
                _faturamento = value;
                Classificacoes = Classificacoes ?? new List<TipoClassificacaoEndereco>();
                if (value && Classificacoes.All(c => c != TipoClassificacaoEndereco.Faturamento))
                {
                    Classificacoes.Add(TipoClassificacaoEndereco.Faturamento);
                }
            }
        }

    }
}
