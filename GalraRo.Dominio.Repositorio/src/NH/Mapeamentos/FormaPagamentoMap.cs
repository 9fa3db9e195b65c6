namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class FormaPagamentoMap : ClassMap<FormaPagamento>
    {
        public FormaPagamentoMap()
        {
            Table("FORMADEPAGAR_R");

            // The identifier is assigned by the application and written into its backing field.
            // Nome is read and written through its backing field, not a setter.
            Id(m => m.Codigo).Access.BackingField().GeneratedBy.Assigned().Column("OID");

            Map(m => m.Nome).Access.BackingField().Column("NOME");
        }
    }
}
