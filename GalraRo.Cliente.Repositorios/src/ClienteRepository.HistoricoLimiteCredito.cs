/*
 * Pages a client's credit-limit history, newest first. Listar builds an NHibernate QueryOver on
 * HistoricoLimiteCredito, joins its user and release-password references, filters by the
 * contract's client code and hands the query to the Page extension with the requested page number
 * and size. An empty page is reported as RegisterNotFoundException rather than returned to the
 * caller.
 */
using System.Linq;
using System.Linq.Expressions;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Repositorios.Cliente;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Entidades;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;
using GalraRo.Entidades.Produto;
using GalraRo.Cliente.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Integracao.Fenix;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;

namespace GalraRo.Cliente.Repositorios
{
    #region Clientes

    public partial class ClienteRepository : RepositoryBase<Entidades.Cliente.Cliente>, IClienteRepository
    {

    }

    #endregion

    #region HistoricoLimiteCredito

    public class HistoricoLimiteCreditoRepository : RepositoryBase<HistoricoLimiteCredito>, IHistoricoLimiteCreditoRepository
    {

        public GalraRo.Data.Pagging.PageMessage<HistoricoLimiteCredito> Listar(ListarHistoricoLimiteCreditoContract filtros)
        {
            HistoricoLimiteCredito historicoLimiteCreditoAlias = null;
            GalraRo.Entidades.Comum.Item itemAlias = null;
            GalraRo.Entidades.Comum.SenhaLiberacao senhaLiberacaoAlias = null;

            // Left joins keep history rows whose Usuario or SenhaLiberacao is null; inner joins
            // would drop them. Sorting by Data descending puts the latest limit change first,
            // before paging slices the results.
            var query = this.Session.QueryOver(() => historicoLimiteCreditoAlias)
                .Left.JoinAlias(() => historicoLimiteCreditoAlias.Usuario, () => itemAlias)
                .Left.JoinAlias(() => historicoLimiteCreditoAlias.SenhaLiberacao, () => senhaLiberacaoAlias)
                .Where(() => historicoLimiteCreditoAlias.Cliente.Codigo == filtros.CodigoCliente)
                .OrderBy(() => historicoLimiteCreditoAlias.Data).Desc;

            // Only the page number and page size come from the contract, so every call is paged.
            var page = query.Page(new PageMessage()
            {
                ActualPage = filtros.NumeroPagina,
                PageSize = filtros.TamanhoPagina
            });

            // When the page holds no records, as for a client with no history, callers get an
            // exception instead of an empty PageMessage.
            if (!page.HasEntities)
                throw new RegisterNotFoundException();

            return page;
        }

    }
    #endregion
}
