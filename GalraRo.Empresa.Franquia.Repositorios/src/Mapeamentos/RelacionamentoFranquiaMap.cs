/*
 * Maps RelacionamentoFranquia to RELACIONAMENTOFRANQUIA, with an identity ID plus the CM and NCM
 * columns.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa.Franquia;

using  GalraRo.Empresa.Franquia.Repositorios.Mapeamentos;


using GalraRo.Repositorios.Empresa.Franquia;
using  GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Empresa.Franquia.Repositorios.Mapeamentos
{
    public class RelacionamentoFranquiaMap : ClassMap<RelacionamentoFranquia>
    {
        public RelacionamentoFranquiaMap()
        {
            Table("RELACIONAMENTOFRANQUIA");

            // Read-write second-level caching keeps cached entries consistent on update. It only
            // takes effect if the session factory has a cache provider enabled.
            Cache.ReadWrite();

            Id(m => m.Codigo, "ID").GeneratedBy.Identity();

            Map(m => m.CodigoMensagem, "CM");

            Map(m => m.CodigoNCM, "NCM");
           
        }
    }
}
