/*
 * Describes a stock lot of a product at a branch, mixing persisted fields with JSON-bound ones and
 * adding computed quantities. Availability for sale is the lot's outgoing quantity minus its
 * reservations, and minus the whole outgoing quantity again when the lot is blocked. The
 * manufacturing date is parsed on demand from the DataLote string, and identity rests entirely on
 * Codigo.
 */
namespace GalraRo.Entidades.Produto.Lote
{
    #region

    using System;
    using System.Collections.Generic;
    using GalraRo.Comum;
    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Entidades.Empresa;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Repositorios.Produto.Lote;
    using GalraRo.Spring.Data;

    using Newtonsoft.Json;

    #endregion

    public class LoteProduto : DomainBaseNoRules<LoteProduto, ILoteProdutoRepository>
        
    {
        #region Properties

        public virtual Item Bitola { get; set; }

        [JsonProperty("idlote")]
        public virtual int Codigo { get; set; }

        [JsonProperty("bitola")]
        public virtual string CodigoBitola { get; set; }

        [JsonProperty("filial")]
        public virtual string CodigoFilial { get; set; }

        [JsonProperty("tonalidade")]
        public virtual string CodigoTonalidade { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual DateTime? DataFabricacao
        {
            get
            {
                // Starts as null, so a parse that throws leaves the property null instead of
                // propagating the exception.
                DateTime? date = null;
                try
                {
                    date = DataLote.ToDateTime();
                }
                catch
                {
                    // ignored
                }
                return date;
            }
        }

        [JsonProperty("datalote")]
        public virtual string DataLote { get; set; }

        public virtual Filial Filial { get; set; }

        [JsonProperty("loteinterno")]
        public virtual string LoteInterno { get; set; }

        [JsonProperty("lote")]
        public virtual string Nome { get; set; }

        [JsonProperty("nomebitola")]
        public virtual string NomeBitola { get; set; }

        [JsonProperty("nometonalidade")]
        public virtual string NomeTonalidade { get; set; }

        public virtual Produto Produto { get; set; }

        public virtual double Quantidade { get; set; }

        public virtual double QuantidadeBloqueadoVenda
        {
            get
            {
                double retorno = 0;
                // Only a blocked lot withholds quantity, and then it withholds the entire
                // QuantidadeSaidaLote; any other situation yields 0.
                if (Situacao == SituacaoLote.Bloqueado)
                    retorno = QuantidadeSaidaLote;
                return retorno;
            }
        }
        
        [JsonProperty("qtdedisponivel")]
        public virtual double QuantidadeDisponivel { get; set; }

        public virtual double QuantidadeDisponivelVenda
        {
            // Example: with 50 out and 10 reserved, an unblocked lot gives 40. A blocked lot also
            // withholds the 50, giving -10, so the result can be negative.
            get { return QuantidadeSaidaLote - QuantidadeReservaLote - QuantidadeBloqueadoVenda; }
        }

        public virtual double QuantidadeOferta { get; set; }

        public virtual double QuantidadeReservaLote { get; set; }

        [JsonProperty("quantreservada")]
        public virtual double QuantidadeReservar { get; set; }

        public virtual double QuantidadeSaidaLote { get; set; }

        public virtual IList<ReservaLoteProduto> Reservas { get; set; }

        public virtual IList<SaidaLoteProduto> Saidas { get; set; }

        public virtual SituacaoLote Situacao { get; set; }

        public virtual Item Tonalidade { get; set; }

        [JsonProperty("vendeapenassaldo")]
        public virtual bool VenderApenasSaldo { get; set; }

        [JsonProperty("vendesaldooferta")]
        public virtual bool VenderSaldoOferta { get; set; }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            // Equality compares hash codes, so it holds for any object whose hash equals this
            // lot's Codigo.
            return GetHashCode() == obj.GetHashCode();
        }

        public override int GetHashCode()
        {
            // Codigo itself is the hash, so lots sharing an id count as the same lot in sets and
            // dictionaries.
            return Codigo;
        }

        #endregion
    }
}
