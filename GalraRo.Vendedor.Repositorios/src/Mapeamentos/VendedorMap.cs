/*
 * Maps the vendor entity to VENDEDOCAD, keyed by CODVEND, and links it to a person, a manager, its
 * password history, communications and related clients, with every association loaded lazily
 * through separate selects.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;

namespace GalraRo.Vendedor.Repositorios.Mapeamentos
{
    public class VendedorMap : ClassMap<Entidades.Vendedor.Vendedor>
    {
        public VendedorMap()
        { 
            Table("VENDEDOCAD");

            Id(m => m.Codigo, "CODVEND").Length(5);
            Map(m => m.Nome, "NOME");
            Map(m => m.SenhaVendedor, "SENHAVEN");
            // RPESSOA is written through the Pessoa reference, so this copy is read-only and the
            // column is not mapped twice for writes.
            Map(m => m.CodigoPessoa, "RPESSOA").Not.Insert().Not.Update();


            References(m => m.Pessoa, "RPESSOA")
                .LazyLoad().Fetch.Select();

            References(m => m.Gerente, "CODGER")
                .LazyLoad().Fetch.Select();        

            HasMany(m => m.HistoricoSenha)
                .KeyColumn("CODVEND")
                .LazyLoad().Cascade.AllDeleteOrphan()
                .Fetch.Select();

            // Joins RITEM to the vendor's CodigoPessoa instead of its primary key, so it relies on
            // the read-only RPESSOA property.
            HasMany(m => m.Comunicacoes)
                .KeyColumn("RITEM")
                .PropertyRef("CodigoPessoa")
                .LazyLoad()
                .Cascade.AllDeleteOrphan().Fetch.Select();

            HasManyToMany(m => m.ClientesRelacionados)
                .Table("ADITIVO")
                .ParentKeyColumn("NVALOR")
                .PropertyRef("CodigoPessoa")
                .ChildKeyColumn("RITEM")
                .Where(string.Format("RDEFINICAO  = {0} AND NVALOR > 7", 20202))
                .LazyLoad()
                .Cascade.AllDeleteOrphan().Fetch.Select();
        }
    }
}
