/*
 * Maps EnderecoPessoa to the ENDERECO table with FluentNHibernate. It uses an assigned OID key,
 * plain address columns, lazy references to person, item and city, and an owned collection of
 * classifications.
 */
using GalraRo.Entidades.Comum;
using System.Linq;
using FluentNHibernate.Mapping;

namespace GalraRo.Fornecedor.Repositorios.Mapeamentos
{
    public class EnderecoPessoaMap : ClassMap<EnderecoPessoa>
    {
        public EnderecoPessoaMap()
        {
            this.Table("ENDERECO");
            // Assigned means NHibernate does not generate the key, so Codigo must be set before
            // the entity is saved.
            this.Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            this.Map(m => m.Cep, "CEP");
            this.Map(m => m.Bairro, "BAIRRO");
            this.Map(m => m.Complemento, "COMPLEMENTO");
            this.Map(m => m.Rua, "RUA");
            this.Map(m => m.Numero, "NUMERO");
            this.Map(m => m.Referencia, "REFERENCIA");

            this.References(m => m.Pessoa, "RITEM").LazyLoad().Fetch.Select();
            
            // Pessoa and Item share the RITEM column; marking Item as neither inserted nor updated
            // leaves the Pessoa reference as the only writer of that column.
            this.References(m => m.Item, "RITEM").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            
            this.References(m => m.Cidade, "RCIDADE").LazyLoad().Fetch.Select();
            
            // AllDeleteOrphan means that removing an entry from Classificacoes deletes its row,
            // and deleting the address deletes all of them.
            this.HasMany(m => m.Classificacoes)
                .KeyColumn("RITEM")
                .LazyLoad()
                .Cascade.AllDeleteOrphan();
        }
    }
}
