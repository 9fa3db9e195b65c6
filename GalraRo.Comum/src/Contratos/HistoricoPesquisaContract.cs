using System;
using System.Runtime.Serialization;

namespace GalraRo.Comum.Contratos
{
    /// <summary>
    /// Saved search kept per user. Only members marked with DataMember are serialised.
    /// </summary>
    [DataContract]
    public class HistoricoPesquisaContract
    {
        /// <summary>
        /// Identificador
        /// </summary>
        [DataMember]
        public virtual Int32 Id { get; set; }

        /// <summary>
        /// Usuário
        /// </summary>
        [DataMember]
        public virtual Int32 Usuario { get; set; }

        /// <summary>
        /// Tipo de Pesquisa
        /// </summary>
        [DataMember]
        public virtual Int32 TipoPesquisa { get; set; }

        /// <summary>
        /// Filtro formatado para apresentar na tela de histórico
        /// </summary>
        [DataMember]
        public virtual String FiltroFormatado { get; set; }

        /// <summary>
        /// Filtro da pesquisa
        /// </summary>
        [DataMember]
        public virtual String Filtro { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        [DataMember]
        public virtual DateTime Data { get; set; }

        /// <summary>
        /// Se é a pesquisa selecionada no momento
        /// </summary>
        [DataMember]
        public virtual Boolean Selecionado { get; set; }

        /// <summary>
        /// Campo para adicionar a classe da pesquisa selecionada
        /// </summary>
        [DataMember]
        public virtual String SelecionadoClass { get; set; }
    }
}
