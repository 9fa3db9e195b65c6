/*
 * Maps AcaoFinanceira to the AcaoFinanceira table, keyed by OID. It links each row to its
 * AtoFinanceiro and its ContaReceber through foreign-key columns.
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
    public class AcaoFinanceiraMap : ClassMap<AcaoFinanceira>
    {
        public AcaoFinanceiraMap()
        {
            Table("AcaoFinanceira");
            Id(m => m.Codigo).Column("OID");
            // Both references are lazy. Each is loaded by its own select when first accessed
            // instead of being joined, and rConta holds the ContaReceber key.
            References(m => m.AtoFinanceiro).LazyLoad().Column("rAtoFinanceiro").Fetch.Select();
            References(m => m.ContaReceber).LazyLoad().Column("rConta").Fetch.Select();
        }
    }
}
