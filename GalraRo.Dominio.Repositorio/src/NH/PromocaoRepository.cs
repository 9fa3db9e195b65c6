/*
 * Tells whether a product is in any promotion running now, by counting matching promotion and
 * product pairs in the database.
 */
namespace GalraRo.Dominio.Repositorio.NH
{
	using System;
	using System.Linq;
    using System.Linq.Expressions;
	using NHibernate;
    using NHibernate.Criterion;
    using GalraRo.Spring.Data.NHibernate;
    using GalraRo.Dominio.Entidades;
    using GalraRo.Orcamento.Dominio.Repositorios;

    public class PromocaoRepository : RepositoryBase<Promocao>, IPromocaoRepository, GalraRo.Data.IRepositoryBase<Promocao>
	{
        /// <summary>
        /// Joins each promotion to its product entries and keeps those whose start and end include
        /// the application's current local time, both ends inclusive, and whose product code
        /// matches; any count above zero gives true, so a product listed twice still yields true.
        /// </summary>
        public bool ProdutoEmOferta(string codigoProduto)
        {
            Promocao promocaoAlias = null;
            ProdutoPromocao produtoPromocaoAlias = null;
            var count = Session
                .QueryOver(() => promocaoAlias)
                .JoinAlias(() => promocaoAlias.Produtos, () => produtoPromocaoAlias)
                .Where(() => promocaoAlias.Inicio <= System.DateTime.Now && promocaoAlias.Termino >= System.DateTime.Now)
                .Where(() => produtoPromocaoAlias.Produto.Codigo == codigoProduto)
                .Select(Projections.RowCount())
                .SingleOrDefault<int>();

            return count > 0;
        }
    }
}
