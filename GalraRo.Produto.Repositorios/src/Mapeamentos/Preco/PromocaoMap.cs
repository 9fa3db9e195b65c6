/*
 * Maps promotions to the PROMOCAO table and loads their item, child collections and branches
 * lazily. Saving or deleting a promotion cascades to products, payment forms and authorized items,
 * and removes children dropped from those lists.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class PromocaoMap : ClassMap<Promocao>
    {
        public PromocaoMap()
        {
            Table("PROMOCAO");
            // Assigned means NHibernate never generates OID, so Codigo must be set before saving.
            Id(m=>m.Codigo, "OID").GeneratedBy.Assigned();
            Map(m => m.Inicio, "INICIO");
            // With no property-ref, this one-to-one matches Item by primary key, so Item shares
            // the promotion's OID.
            HasOne(m => m.Item).LazyLoad().Fetch.Select();
            Map(m => m.Termino, "TERMINO");

            // Inverse collections: the child row owns the foreign key, so each child must
            // reference this promotion before saving.
            HasMany(m => m.Produtos)
                .KeyColumn("RPROMOCAO")
                .Not.KeyNullable()
                .Inverse()
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
            
            HasMany(m => m.FormasPagamento)
                .KeyColumn("RPROMOCAO")
                .Not.KeyNullable()
                .Inverse()
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
            
            // This collection joins on RITEM, the same column Filiais uses as its parent key.
            HasMany(m => m.ItensAutorizados)
                .KeyColumn("RITEM")
                .Not.KeyNullable()
                .Inverse()
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
            
            // Branch list is read-only; changes go through ItensAutorizados over the same
            // ITEMAUTORIZADO rows.
            HasManyToMany(m => m.Filiais)
                .Table("ITEMAUTORIZADO")
                .ParentKeyColumn("RITEM")
                .ChildKeyColumn("RPESSOA")
                .ReadOnly()
                .LazyLoad()
                .Fetch.Select()
                .Cascade.None();
        }
    }
}
