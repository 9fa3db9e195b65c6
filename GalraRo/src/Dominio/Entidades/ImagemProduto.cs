/*
 * Product image whose stored file path is rewritten into a URL whenever it is read, using the base
 * path and URL values from FenixConfig.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class ImagemProduto : ObjectBase
    {
        #region Properties
        public virtual int Codigo { get; set; }
        public virtual Produto Produto { get; set; }
        
        [JsonProperty("nome")]
        public virtual string Nome { get; set; }
        
        public virtual int? Ordem { get; set; }

        /// <summary>
        /// Backing field keeps the path exactly as assigned; only the getter transforms it.
        /// </summary>
        private string _caminho;
        [JsonProperty("imagem")]
        public virtual string Caminho
        {
            get
            {
                // Rewriting happens only when the path and both config values are non-empty;
                // otherwise the raw path, null included, comes back unchanged.
                if(
                    !string.IsNullOrEmpty(_caminho)
                    &&
                    !string.IsNullOrEmpty(GalraRo.Comum.FenixConfig.UrlImagensProdutos)
                    &&
                    !string.IsNullOrEmpty(GalraRo.Comum.FenixConfig.CaminhoBaseImagensProdutos)
                )
                {
                    // Example: with base B and URL U, "B\a\1.jpg" becomes "U/a/1.jpg". The base is
                    // replaced before backslashes turn into slashes, so it must match the stored
                    // backslash form, and Replace is case-sensitive.
                    return _caminho.Replace(GalraRo.Comum.FenixConfig.CaminhoBaseImagensProdutos, GalraRo.Comum.FenixConfig.UrlImagensProdutos).Replace("\\", "/");
                }
                return _caminho;
            }

            set
            {
                _caminho = value;
            }
        }
        #endregion Properties
    }
}
