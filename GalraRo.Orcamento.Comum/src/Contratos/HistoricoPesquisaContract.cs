/*
 * Serializable record of one past search by a user. It keeps the raw filter, a formatted copy for
 * display, the search type as an int, the date and the selection state.
 */
using System;
using System.Runtime.Serialization;

namespace GalraRo.Orcamento.Comum.Contratos
{
    [Serializable]
    [DataContract]
    public class HistoricoPesquisaContract
    {
        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual int Usuario { get; set; }

        [DataMember]
        public virtual int TipoPesquisa { get; set; }

        [DataMember]
        public virtual string FiltroFormatado { get; set; }

        [DataMember]
        public virtual string Filtro { get; set; }

        [DataMember]
        public virtual DateTime Data { get; set; }

        /// <summary>
        /// SelecionadoClass is a separate string kept next to the bool Selecionado, and nothing
        /// here keeps the two in step.
        /// </summary>
        [DataMember]
        public virtual bool Selecionado { get; set; }

        [DataMember]
        public virtual string SelecionadoClass { get; set; }
    }
}
