using GalraRo.Core.Exceptions;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data.NHibernate;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Seguranca;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.CotacoesPerdidas;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;

namespace GalraRo.Venda.Repositorios
{
    /// <summary>
    /// Implementação do repositório de <see cref="PerdaCotacao"/>
    /// </summary>
    [NHibernateRepository]
    public class PerdaCotacaoRepository : RepositoryBase<PerdaCotacao>, IPerdaCotacaoRepository
    {
        /// <summary>
        /// Lista as cotações perdidas com critérios
        /// </summary>
        /// <param name="filtrosCotacaoPerdidaContract">Filtro das consultas</param>
        /// <returns>Lista de cotações perdidas</returns>
        public PageMessage<PerdaCotacao> Listar(FiltrosCotacaoPerdidaContract filtrosCotacaoPerdidaContract)
        {
            PerdaCotacao cotacaoPerdidaAlias = null;
            var usuario = Usuario.Repository.ObterUsuarioLogado();

            var queryCotacaoPerdida = Session.QueryOver(() => cotacaoPerdidaAlias);

            if (filtrosCotacaoPerdidaContract.NumeroPedido.HasValue)
                queryCotacaoPerdida.Where(() => cotacaoPerdidaAlias.NumeroPedido == filtrosCotacaoPerdidaContract.NumeroPedido.Value);

            if (filtrosCotacaoPerdidaContract.CodigoCliente.HasValue)
                queryCotacaoPerdida.Where(() => cotacaoPerdidaAlias.Cliente.Codigo == filtrosCotacaoPerdidaContract.CodigoCliente.Value);

            if (filtrosCotacaoPerdidaContract.CodigosProdutos != null && filtrosCotacaoPerdidaContract.CodigosProdutos.Any())
                queryCotacaoPerdida.WhereRestrictionOn(() => cotacaoPerdidaAlias.Produto.Codigo).IsInG(filtrosCotacaoPerdidaContract.CodigosProdutos);

            // The branch limit is applied only when the logged-in user has a non-empty
            // comma-separated list of authorised branches; a missing user or an empty list applies
            // no branch filter.
            if (!string.IsNullOrEmpty(usuario?.FiliaisAutorizadas))
            {
                // Each list entry is converted to a number and compared with the branch Oid, not
                // with its code. Entries that are not numbers make the conversion fail.
                var codigoFilial = usuario?.FiliaisAutorizadas.Split(',').Select(i => i.ToInt32()).ToList();
                Filial filialAlias = null;

                // A left join keeps the alias usable, but the IN restriction on the joined Oid
                // still drops rows that have no branch.
                queryCotacaoPerdida
                    .Left
                    .JoinAlias(() => cotacaoPerdidaAlias.Filial, () => filialAlias)
                    .WhereRestrictionOn(() => filialAlias.Oid).IsInG(codigoFilial);
            }

            // Most recent movement first, then paged with the page number and size from the
            // filter.
            var cotacoesPerdidas = queryCotacaoPerdida
                     .OrderBy(() => cotacaoPerdidaAlias.DataMovimentacao).Desc
                     .Page(new PageMessage() { ActualPage = filtrosCotacaoPerdidaContract.NumeroPagina, PageSize = filtrosCotacaoPerdidaContract.TamanhoPagina });

            // An empty page throws instead of returning an empty list, so callers must handle the
            // exception when there are no results.
            if (cotacoesPerdidas == null || !cotacoesPerdidas.HasEntities)
                throw new RegisterNotFoundException();

            return cotacoesPerdidas;
        }

        /// <summary>
        /// Lista as cotacoes perdidas pelo número do pedido que gerou a cotação
        /// </summary>
        /// <param name="numeroPedido">Filtro por número do pedido que gerou a cotacao</param>
        /// <returns>Lista de cotações perdidas</returns>
        public IList<PerdaCotacao> ListarPorPedido(int numeroPedido)
        {
            PerdaCotacao perdaCotacaoAlias = null;
            return Session.QueryOver(() => perdaCotacaoAlias).Where(() => perdaCotacaoAlias.NumeroPedido == numeroPedido).List();
        }

        /// <summary>
        /// Obtém uma cotação perdida
        /// </summary>
        /// <param name="codigoCotacao">Código da cotação</param>
        /// <returns>Cotação perdida</returns>
        public PerdaCotacao Obter(int codigoCotacao)
        {
            PerdaCotacao perdaCotacaoAlias = null;
            var cotacaoPerdida = Session.QueryOver(() => perdaCotacaoAlias).Where(() => perdaCotacaoAlias.Codigo == codigoCotacao)
            .SingleOrDefault();           
            return cotacaoPerdida;
        }

        /// <summary>
        /// Obtém uma cotação perdida pelos dados da cotação
        /// </summary>
        /// <param name="codigoFilial">Código da filial</param>
        /// <param name="numeroPedido">Número do pedido que gerou a cotação</param>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <param name="codigoProduto">Código do produto</param>
        /// <returns>Cotação perdida caso exista ou null caso não que tenha</returns>
        public PerdaCotacao Obter(string codigoFilial, int numeroPedido, int codigoCliente, string codigoProduto)
        {
            PerdaCotacao perdaCotacaoAlias = null;
            Filial filialAlias = null;
            // An inner join, so a lost quotation without a branch is never found. SingleOrDefault
            // gives null when there is no match.
            var cotacaoPerdida = Session.QueryOver(() => perdaCotacaoAlias)
                .JoinAlias(() => perdaCotacaoAlias.Filial, () => filialAlias)         
                    .Where(() => filialAlias.Codigo == codigoFilial)
                    .Where(() => perdaCotacaoAlias.NumeroPedido == numeroPedido)
                    .Where(() => perdaCotacaoAlias.Cliente.Codigo == codigoCliente)
                    .Where(() => perdaCotacaoAlias.Produto.Codigo == codigoProduto)
            .SingleOrDefault();

            return cotacaoPerdida;
        }
    }
}
