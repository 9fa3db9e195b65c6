/*
 * Maps PerdaCotacao records to PerdVenCad. Quantity, both prices, currency, ICMS and notes are
 * stored as plain columns, and lazy references point to branch, client, product and seller.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class PerdaCotacaoMap : ClassMap<PerdaCotacao>
    {
        public PerdaCotacaoMap()
        {
            Table("PerdVenCad");
            Id(m => m.Codigo, "ID");
            Map(m => m.DataMovimentacao, "DATAMOV");
            Map(m => m.Quantidade, "QUANT");
            Map(m => m.PrecoConcorrente, "PRECCOR");
            Map(m => m.PrecoVenda, "PRECOVEN");
            Map(m => m.Moeda, "MOEPRECO");
            Map(m => m.Observacao, "OBSERV");
            Map(m => m.ICMS, "ICMSNEGPRE");
            // The order number and reason code are kept as raw values, not references, so loading
            // them makes no join or lookup.
            Map(m => m.NumeroPedido, "NUMPED");
            Map(m => m.NomeConcorrente, "CONCOR");
            Map(m => m.CodigoMotivo, "MOTIVO");

            // Filial is matched on its Codigo property; the other three references use the
            // target's key.
            References(m => m.Filial, "FILIAL").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();
            References(m => m.Cliente, "CODCLIE").LazyLoad().Fetch.Select();
            References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
            References(m => m.Vendedor, "CODVEND").LazyLoad().Fetch.Select();
        }
    }
}
