/*
 * ImagemProduto is a product image whose stored file path is rewritten into a public address each
 * time Caminho is read.
 */
using System;
using GalraRo.Core;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Produto
{
    public class ImagemProduto : ObjectBase
    {
        private string _caminho;

        [JsonProperty("imagem")]
        public virtual string Caminho
        {
            get
            {
                // When the path and both config values are non-empty, every occurrence of the base
                // folder becomes the URL and backslashes become slashes. With base "D:\fotos" and
                // URL "/imagens", "D:\fotos\a\b.jpg" reads as "/imagens/a/b.jpg". Otherwise the
                // raw value is returned.
                if (!string.IsNullOrEmpty(this._caminho) && !string.IsNullOrEmpty(GalraRo.Core.FenixConfig.UrlImagensProdutos) && !string.IsNullOrEmpty(GalraRo.Core.FenixConfig.CaminhoBaseImagensProdutos))
                    return this._caminho.Replace(GalraRo.Core.FenixConfig.CaminhoBaseImagensProdutos, GalraRo.Core.FenixConfig.UrlImagensProdutos).Replace("\\", "/");
                
                return this._caminho;

            }
            set
            {
                this._caminho = value;
            }
        }

        public virtual int Codigo { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        public virtual int? Ordem { get; set; }

        public virtual Produto Produto { get; set; }
    }
}
