/*
 * Because the class is marked [DataContract], DataContractSerializer writes only [DataMember]
 * properties: here, four strings and the raw Logo bytes.
 */
using System.Runtime.Serialization;

namespace GalraRo.Orcamento.Comum.Contratos
{
    [DataContract]
    public class ConfiguracaoFilialContract
    {
        [DataMember]
        public string CodigoFilial { get; set; }

        [DataMember]
        public string Cor { get; set; }

        [DataMember]
        public string LogoUrl { get; set; }

        [DataMember]
        public string ExtensaoLogo { get; set; }

        /// <summary>
        /// Raw image bytes, which are null when no logo is set.
        /// </summary>
        [DataMember]
        public byte[] Logo { get; set; }
    }
}
