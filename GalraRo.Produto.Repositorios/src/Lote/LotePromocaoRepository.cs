/*
 * Finds the promotion for one product's internal lot by product code and internal lot code,
 * returning null when none matches.
 */
namespace GalraRo.Produto.Repositorios.Lote
{
    using Entidades.Produto.Lote;
    using GalraRo.Repositorios.Produto.Lote;
    using Spring.Data.NHibernate;

    public class LotePromocaoRepository :
        RepositoryBase<LotePromocao>, ILotePromocaoRepository
    {
        public LotePromocao Obter(string codigoProduto, string loteInterno)
        {
            LotePromocao lotePromocaoAlias = null;

            // SingleOrDefault throws if more than one promotion matches the pair.
            return this.Session.QueryOver(() => lotePromocaoAlias)
                .Where(() => lotePromocaoAlias.Produto.Codigo == codigoProduto)
                .Where(() => lotePromocaoAlias.LoteInterno == loteInterno)
                .SingleOrDefault();
        }
    }
}
