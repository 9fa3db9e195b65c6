/*
 * Maps branch configuration to web.ConfiguracaoFilial, keyed by CodigoFilial, with color and logo
 * extension as optional columns under default column names.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;

namespace GalraRo.Empresa.Repositorios.Mapeamentos
{
    public class ConfiguracaoFilialMap : ClassMap<ConfiguracaoFilial>
    {
        public ConfiguracaoFilialMap()
        {
            Table("web.ConfiguracaoFilial");
            Id(m => m.CodigoFilial);
            Map(m => m.Cor).Nullable();
            Map(m => m.ExtensaoLogo).Nullable();
        }
    }
}
