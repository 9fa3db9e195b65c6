/*
 * Maps product classes to CLASSIFCAD, with a code the application assigns and a description, and
 * keeps them in the read-write second-level cache.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class ClasseMap : ClassMap<Classe>
    {
        public ClasseMap()
        {
            Table("CLASSIFCAD");

            Cache.ReadWrite();

            Id(m => m.Codigo).Column("CLASPROD").GeneratedBy.Assigned();
            Map(m => m.Descricao).Column("DESCR");
        }
    }
}
