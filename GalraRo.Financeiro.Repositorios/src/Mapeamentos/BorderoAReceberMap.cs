/*
 * Maps BorderoAReceber to the BORDEROARECEBER table with only its OID key. ContaReceber rows point
 * to it through their RBORDEROARECEBER column.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda;

namespace GalraRo.Financeiro.Repositorios.Mapeamentos
{
    public class BorderoAReceberMap : ClassMap<BorderoAReceber>
    {
        public BorderoAReceberMap()
        {
            Table("BORDEROARECEBER");
            Id(m => m.Codigo).Column("OID");
        }
    }
}
