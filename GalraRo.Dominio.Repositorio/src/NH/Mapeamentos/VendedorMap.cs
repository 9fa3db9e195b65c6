/*
 * Maps the Entidades Vendedor onto table VENDEDOR_R, keyed by OID, with its name in column NOME.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class VendedorMap : FluentNHibernate.Mapping.ClassMap<Entidades.Vendedor>
    {
        public VendedorMap()
        {
            this.Table("VENDEDOR_R");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Nome, "NOME");
        }
    }
}
