/*
 * Maps LogCarga entries to LogCargaFranquia, each tied to exactly one Carga.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa.Franquia;

namespace GalraRo.Empresa.Franquia.Repositorios.Mapeamentos
{

    public class LogCargaMap : ClassMap<LogCarga>
    {

        public LogCargaMap()
        {
            Table("LogCargaFranquia");

            Id(m => m.Codigo, "ID").GeneratedBy.Identity();

            Map(m => m.RUsuario, "RUsuario");

            Map(m => m.CnpjFranquia, "CnpjFranquia");

            Map(m => m.Data);
            // The reference must be set when saving. On read, NotFound.Ignore turns a missing load
            // into a null Carga instead of an error.
            References(m => m.Carga, "IDCargaFranquia").Not.Nullable().NotFound.Ignore().LazyLoad().Fetch.Select();
        }

    }

}
