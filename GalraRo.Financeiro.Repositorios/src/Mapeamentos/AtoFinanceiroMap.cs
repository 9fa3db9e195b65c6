/*
 * Maps AtoFinanceiro to the AtoFinanceiro table with only its OID key. That is enough for the
 * FatoFinanceiro and AcaoFinanceira mappings to reference it.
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
    public class AtoFinanceiroMap : ClassMap<AtoFinanceiro>
    {
        public AtoFinanceiroMap()
        {
            Table("AtoFinanceiro");
            Id(m => m.Codigo).Column("OID");
        }
    }
}
