/*
 * Maps Pessoa to the PESSOA table, with its identifier, company name, the Item sharing its key,
 * and three child collections keyed by RITEM.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class PessoaMap : ClassMap<Pessoa>
    {
        public PessoaMap()
        {
            Table("PESSOA");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.CpfCnpj, "IDENTIFICADOR");

            Map(m => m.RazaoSocial, "RAZAOSOCIAL");

            // OID is already written by the Id, so this reference only reads.
            References(m => m.Item, "OID")
                .Not.Insert()
                .Not.Update()
                .LazyLoad().Fetch.Select();

            // Not inverse, so Pessoa's side writes RITEM on Aditivo rows; AllDeleteOrphan deletes
            // any Aditivo removed from the list.
            HasMany(m => m.Aditivos)
                .KeyColumn("RITEM")
                .LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

            // Inverse leaves RITEM to be written from the Comunicacao side, so each child must
            // point back to its owner for the link to be saved.
            HasMany(m => m.Comunicacoes)
                .KeyColumn("RITEM")
                .Inverse()
                .LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

            HasMany(m => m.Enderecos)
                .KeyColumn("RITEM")
                .Inverse()
                .LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
