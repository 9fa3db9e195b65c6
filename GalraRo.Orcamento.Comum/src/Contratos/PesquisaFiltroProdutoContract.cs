/*
 * All four properties are [DataMember] and virtual, so DataContractSerializer writes them and a
 * subclass may override them.
 */
using System;
using System.Runtime.Serialization;

namespace GalraRo.Orcamento.Comum.Contratos
{
    [DataContract]
    public class PesquisaFiltroProdutoContract
    {
        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual int OidUsuario { get; set; }

        [DataMember]
        public virtual string Filtro { get; set; }

        [DataMember]
        public virtual DateTime Data { get; set; }
    }
}
