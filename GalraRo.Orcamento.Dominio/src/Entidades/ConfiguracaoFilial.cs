/*
 * Holds a branch's display color and logo, and stores the logo through a storage gateway. Upload
 * requires a branch code, records the extension and then writes the bytes under the "filiais"
 * container. LogoUrl asks the same gateway for a URL under the same container and file name, so it
 * only points at the stored file once ExtensaoLogo matches what was uploaded. Upload and SetCor
 * return the instance so calls can be chained.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Core.Gateways;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class ConfiguracaoFilial : DomainBaseRepository<ConfiguracaoFilial, IConfiguracaoFilialRepository>
    {
        protected ConfiguracaoFilial()
        {

        }

        public ConfiguracaoFilial(string codigoFilial)
        {
            CodigoFilial = codigoFilial;
        }

        /// <summary>
        /// Plain concatenation: code "01" with extension ".png" gives "logo-filial-01.png", so the
        /// extension must carry its own dot if one is wanted.
        /// </summary>
        private string NomeArquivo => $"logo-filial-{CodigoFilial}{ExtensaoLogo}";

        public virtual string CodigoFilial { get; set; }

        public virtual string Cor { get; set; }

        public virtual string ExtensaoLogo { get; set; }

        public virtual string LogoUrl
        {
            get { return GetObject<IStorageGateway>().GetUrl("filiais", NomeArquivo); }
        }

        public virtual ConfiguracaoFilial Upload(string extensao, byte[] buffer)
        {
            if (string.IsNullOrEmpty(CodigoFilial))
            {
                throw new DomainLayerException("Informe o código da filial antes de realizar o upload.");
            }

            // An empty extension or buffer skips the upload without error and leaves ExtensaoLogo
            // unchanged.
            if (string.IsNullOrEmpty(extensao) || buffer == null || buffer.Length == 0)
            {
                return this;
            }

            // Set before building the file name on the next call, so the upload uses the new
            // extension.
            ExtensaoLogo = extensao;

            GetObject<IStorageGateway>().Upload("filiais", NomeArquivo, buffer);

            return this;
        }

        public virtual ConfiguracaoFilial SetCor(string cor)
        {
            Cor = cor;

            return this;
        }
    }
}
