/*
 * Maps product lots in LOTE to LoteProduto, keyed by branch, product and internal lot together,
 * and that three-column key also links each lot to its reserves and exits. Exit and reserve totals
 * come from SQL subqueries run each time a lot loads, and related rows are fetched by separate
 * selects on first access.
 */
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Lote;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Lote
{
    public class LoteProdutoMap : ClassMap<LoteProduto>
    {
        public LoteProdutoMap()
        {
            Table("LOTE");

            CompositeId()
               .KeyProperty(m => m.CodigoFilial, "FILIAL")
               .KeyReference(m => m.Produto, new[] { "CODPRO" })
               .KeyProperty(m => m.LoteInterno, "LOTEINTERNO");

            // ID is an ordinary column here; loading by identifier needs the composite key.
            Map(m => m.Codigo, "ID"); 
            Map(m => m.Nome, "LOTE");
            Map(m => m.Data, "DATALOTE");
            Map(m => m.Quantidade, "QUANTIDADE");
            Map(m => m.Situacao, "SITUACAO")
                .CustomType<TypeUserType<SituacaoLote>>();
            // Read-only sum of updated exits for this lot; null quantities count as 0, and a lot
            // with no exits yields 0 rather than null.
            Map(m => m.QuantidadeSaidaLote)
                .Formula("(select isnull(SUM(Isnull(sl.Quant,0)),0) from SaidaLote sl where sl.LoteInterno = LoteInterno and sl.Filial = FILIAL and sl.CODPRO = CODPRO AND SL.Atualizado = 1)");
            Map(m => m.QuantidadeReservaLote)
                .Formula("(select  isnull(SUM(Isnull(rl.Quant,0)),0) from ReservaLote rl where SITUACAO = 0 AND rl.LoteInterno = LoteInterno and rl.Filial = FILIAL and rl.CODPRO = CODPRO)");

            References(m => m.Bitola, "BITOLA").LazyLoad().Fetch.Select();
            References(m => m.Tonalidade, "TONALIDADE").LazyLoad().Fetch.Select();
            // FILIAL is already written by the key, so this reference only reads, joining on the
            // branch's Codigo property.
            References(m => m.Filial, "FILIAL").PropertyRef("Codigo").Not.Insert().Not.Update().LazyLoad().Fetch.Select();

            // Each collection uses the same three columns, in the same order, as the composite
            // key.
            HasMany(m => m.Reservas)
                .KeyColumns.Add("FILIAL", "CODPRO", "LOTEINTERNO")
                .LazyLoad()
                .Fetch.Select();

            HasMany(m => m.Saidas)
                .KeyColumns.Add("FILIAL", "CODPRO", "LOTEINTERNO")
                .LazyLoad()
                .Fetch.Select();
        }
    }
}
