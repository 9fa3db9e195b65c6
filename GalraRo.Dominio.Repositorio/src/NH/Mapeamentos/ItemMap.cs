/*
 * Maps Item onto table ITEM, with identifier column OID, name column NOME and no associations.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class ItemMap : FluentNHibernate.Mapping.ClassMap<Item>
    {
        public ItemMap()
        {
            this.Table("ITEM");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Nome, "NOME");
        }
    }
}
