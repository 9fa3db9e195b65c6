/*
 * Maps Cfop onto table CADACFOCAD, with Codigo as the key in CFO and Descricao in DESCCFO.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Fiscal;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos
{
    public class CfopMap : ClassMap<Cfop>
    {
        public CfopMap()
        {
            this.Table("CADACFOCAD");
            this.Id(m => m.Codigo, "CFO");
            this.Map(m => m.Descricao, "DESCCFO");
        }
    }
}
