/*
 * Per-branch visual settings: a colour and a logo file kept in a storage container. Upload writes
 * the bytes through the storage gateway and records the extension. LogoUrl rebuilds the same file
 * name from the branch code and that extension, so the branch code must be set before uploading
 * and must not change afterwards.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Core.Gateways;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Empresa
{
    public class ConfiguracaoFilial : DomainBaseRepository<ConfiguracaoFilial, IConfiguracaoFilialRepository>
    {
        private const string CONTAINER_NAME = "filiais";

        protected ConfiguracaoFilial()
        {
        }

        public ConfiguracaoFilial(string codigoFilial)
        {
            CodigoFilial = codigoFilial;
        }

        public virtual string CodigoFilial { get; set; }

        public virtual string Cor { get; set; }

        public virtual string ExtensaoLogo { get; set; }

        public virtual string LogoUrl
        {
            get { return GetObject<IStorageGateway>().GetUrl(CONTAINER_NAME, NomeArquivo); }
        }

        /// <summary>
        /// No separator is added between the parts, so the extension must carry its own dot; branch
        /// "01" with ".png" gives "logo-filial-01.png".
        /// </summary>
        private string NomeArquivo
        {
            get { return $"logo-filial-{CodigoFilial}{ExtensaoLogo}"; }
        }

        public virtual ConfiguracaoFilial SetCor(string cor)
        {
            Cor = cor;
            return this;
        }

        public virtual ConfiguracaoFilial Upload(string extensao, byte[] buffer)
        {
            if (string.IsNullOrEmpty(CodigoFilial))
                throw new DomainLayerException("Informe o código da filial antes de realizar o upload.");
            // Empty extension or data returns without effect, leaving the stored logo and
            // ExtensaoLogo as they were.
            if (string.IsNullOrEmpty(extensao) || buffer == null || buffer.Length == 0)
                return this;

            ExtensaoLogo = extensao;
            GetObject<IStorageGateway>().Upload(CONTAINER_NAME, NomeArquivo, buffer);
            return this;
        }
    }
}
