/*
 * Product lot read from JSON, with its identifiers, caliber and shade names, available and
 * reserved quantities and sale flags. DataFabricacao turns the DataLote string into a date on
 * every read and does not cache the result.
 */
using Newtonsoft.Json;
using System;

using GalraRo.Core;
using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   public class LoteProduto : DomainBaseNoRules<LoteProduto, ILoteProdutoRepository>
    {
        #region Propriedades
        [JsonProperty("idlote")]
        public int Codigo { get; set; }

        [JsonProperty("loteinterno")]
        public string LoteInterno { get; set; }

        [JsonProperty("lote")]
        public string Lote { get; set; }

        [JsonProperty("nometonalidade")]
        public string Tonalidade { get; set; }

        [JsonProperty("bitola")]
        public string CodigoBitola { get; set; }

        [JsonProperty("nomebitola")]
        public string Bitola { get; set; }

        [JsonProperty("datalote")]
        public string DataLote { get; set; }

        /// <summary>
        /// Any exception thrown while converting DataLote is swallowed. Callers therefore get null
        /// both for a missing date and for text that does not parse.
        /// </summary>
        public DateTime? DataFabricacao
        {
            get
            {
                DateTime? dtFabricacao = null;
                try
                {
                    dtFabricacao = DataLote.ToDateTime();
                }
                catch
                {
                }

                return dtFabricacao;
            }
        }

        [JsonProperty("vendeapenassaldo")]
        public bool VenderApenasSaldo { get; set; }

        [JsonProperty("qtdedisponivel")]
        public double QuantidadeDisponivel { get; set; }

        /// <summary>
        /// The JSON key "quantreservada" decides what this property reads and writes, whatever the
        /// property is called.
        /// </summary>
        [JsonProperty("quantreservada")]
        public double QuantidadeReservar { get; set; }

        [JsonProperty("vendesaldooferta")]
        public bool VenderSaldoOferta { get; set; }

        #endregion
    }
}
