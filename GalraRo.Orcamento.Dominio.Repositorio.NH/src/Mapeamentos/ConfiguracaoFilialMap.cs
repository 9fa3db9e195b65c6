/*
 * Maps ConfiguracaoFilial to the web.ConfiguracaoFilial table. CodigoFilial is the identifier, and
 * Cor and ExtensaoLogo are columns that allow nulls.
 */
using System;
using FluentNHibernate.Mapping;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorio.NH.Mapeamentos
{
    public class ConfiguracaoFilialMap : ClassMap<Entidades.ConfiguracaoFilial>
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
