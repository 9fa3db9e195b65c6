/*
 * Maps FatoFinanceiro to the FatoFinanceiro table with its reconciliation date and a link to its
 * AtoFinanceiro. FatoFinanceiroRepository queries and joins over these mapped properties.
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
    public class FatoFinanceiroMap : ClassMap<FatoFinanceiro>
    {
        public FatoFinanceiroMap()
        {
            Table("FatoFinanceiro");
            Id(m => m.Codigo).Column("OID");
            Map(m => m.DataConciliado).Column("DATACONCILIADO");
            // RATOFINANCEIRO holds the AtoFinanceiro key. The reference is lazy and loaded by a
            // separate select unless a query joins it explicitly.
            References(m => m.AtoFinanceiro).LazyLoad().Column("RATOFINANCEIRO").Fetch.Select();
        }
    }
}
