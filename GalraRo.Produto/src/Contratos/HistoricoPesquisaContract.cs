/*
 * Saved search-history entry exposed as a WCF data contract. Every property carries DataMember, so
 * all eight are serialized. A new property added without the attribute would be left out by
 * DataContractSerializer without any error.
 */
using GalraRo.Core;
using System;
using System.Runtime.Serialization;

namespace GalraRo.Produto.Contratos
{
  [DataContract]
  public class HistoricoPesquisaContract : ContractBase
  {
    [DataMember]
    public virtual DateTime Data { get; set; }

    [DataMember]
    public virtual string Filtro { get; set; }

    [DataMember]
    public virtual string FiltroFormatado { get; set; }

    [DataMember]
    public virtual int Id { get; set; }

    [DataMember]
    public virtual bool Selecionado { get; set; }

    [DataMember]
    public virtual string SelecionadoClass { get; set; }

    [DataMember]
    public virtual int TipoPesquisa { get; set; }

    [DataMember]
    public virtual int Usuario { get; set; }
  }
}
