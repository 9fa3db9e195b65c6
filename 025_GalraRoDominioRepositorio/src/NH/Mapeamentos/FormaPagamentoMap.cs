namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class FormaPagamentoMap : ClassMap<FormaPagamento>
    {
        public FormaPagamentoMap()
        {
            Table("FORMADEPAGAR_R");

            // The identifier is assigned by the application and written into the "codigo" field.
            // Nome is read and written through its field, not a setter.
            Id(m => m.Codigo).Access.AsPascalCaseField("codigo").GeneratedBy.Assigned().Column("OID");

            Map(m => m.Nome).Access.NoSetterOrIsReadOnly().Column("NOME");
        }
    }
}
