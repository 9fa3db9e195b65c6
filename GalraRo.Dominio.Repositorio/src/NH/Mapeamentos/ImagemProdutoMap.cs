/*
 * Maps product images to IMAGEMPRODUTO, kept in the read-write cache, with an ID the application
 * assigns.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class ImagemProdutoMap : ClassMap<ImagemProduto>
    {
        public ImagemProdutoMap()
        {
            Table("IMAGEMPRODUTO");

            Cache.ReadWrite();

            Id(m => m.Codigo).Column("ID").GeneratedBy.Assigned();

            // Each image belongs to one product through CODPRO, the column ProdutoMap's Imagens
            // collection also uses.
            References(m => m.Produto).Column("CODPRO");
            Map(m => m.Nome).Column("NOME");
            Map(m => m.Ordem).Column("ORDEM");
            Map(m => m.Caminho).Column("IMAGEM");
        }
    }
}
