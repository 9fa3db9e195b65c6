/*
 * Maps sales areas to AREAPRECAD with their prices; the key pairs the area code with the product,
 * so one area code can repeat across products.
 */
namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    using FluentNHibernate.Mapping;
    using GalraRo.Dominio.Entidades;

    public class AreaVendaMap : ClassMap<AreaVenda>
    {
        public AreaVendaMap()
        {
            Table("AREAPRECAD");

            CompositeId()
                .KeyProperty(m => m.Codigo, "AREAVEND")
                .KeyReference(m => m.Produto, "CODPRO");

            Map(m => m.Descricao, "DESCR");
            Map(m => m.PrecoVenda, "PRECOVEN");
            Map(m => m.PrecoMinimo, "PRECOMINIMO");
        }
    }
}
