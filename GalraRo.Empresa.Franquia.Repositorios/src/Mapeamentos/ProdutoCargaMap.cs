/*
 * Maps ProdutoCarga, which links a load to a product with its prices, to ProdutoCargaFranquia.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa.Franquia;



namespace GalraRo.Empresa.Franquia.Repositorios.Mapeamentos
{
    public class ProdutoCargaMap : ClassMap<ProdutoCarga>
    {

        public ProdutoCargaMap()
        {

            Table("ProdutoCargaFranquia");

            // The key is the pair (IDCargaFranquia, CodPro), so a product can appear only once per
            // load. IDCargaFranquia is also the key column of CargaMap's Produtos collection.
            CompositeId().KeyReference(m => m.Carga, "IDCargaFranquia").KeyReference(m => m.Produto, "CodPro");

            Map(m => m.Excluido, "Excluido");
            Map(m => m.PrecoVenda, "PrecoVenda");
            Map(m => m.PrecoCompra, "PrecoCompra");
            Map(m => m.Markup, "Markup");
            
        }

    }
}
