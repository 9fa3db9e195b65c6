using GalraRo.Core;
using System.Runtime.Serialization;

namespace GalraRo.Empresa.Contratos
{
    /// <summary>
    /// Marked as a data contract, so only members tagged DataMember travel over the wire; a new
    /// property needs the attribute or it arrives unset.
    /// </summary>
    [DataContract]
    public class ConfiguracaoFilialContract : ContractBase
    {
        #region [ Propriedades ]

        // Cod. da Filial
        [DataMember]
        public string CodigoFilial { get; set; }

        // Cor da filial
        [DataMember]
        public string Cor { get; set; }

        // Extensão do arquivo de imagem
        [DataMember]
        public string ExtensaoLogo { get; set; }

        // Logo da Filial
        [DataMember]
        public byte[] Logo { get; set; }

        // URL da logo da Filial
        [DataMember]
        public string LogoUrl { get; set; }

        #endregion
    }
}
