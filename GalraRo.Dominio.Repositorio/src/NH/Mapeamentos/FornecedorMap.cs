/*
 * Maps suppliers to FORNECEDOR_R in the read-write cache; the assigned key and the name are
 * written through backing fields, so no setters are needed.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class FornecedorMap : ClassMap<Fornecedor>
    {
        public FornecedorMap()
        {
            Table("FORNECEDOR_R");

            Cache.ReadWrite();

            Id(m => m.Codigo).Access.BackingField().GeneratedBy.Assigned().Column("OID");

            Map(m => m.Nome).Access.BackingField().Column("NOME");
        }
    }
}
