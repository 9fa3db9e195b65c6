/*
 * Maps product images onto the IMAGEMPRODUTO table for NHibernate, keyed by a database identity
 * column and held in a read-write cache.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
    public class ImagemProdutoMap : ClassMap<ImagemProduto> {
        public ImagemProdutoMap() {
            Table("IMAGEMPRODUTO");
            Cache.ReadWrite();
            Id(m => m.Codigo, "ID").GeneratedBy.Identity();
            // The product is loaded by a separate SELECT on first access, not joined into the
            // image query.
            References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
            Map(m => m.Nome, "NOME");
            Map(m => m.Ordem, "ORDEM");
            Map(m => m.Caminho, "IMAGEM");
        }
    }
}
