/*
 * Builds a filtered, optionally ordered and paged query over Atendimento records, using the
 * Session inherited from RepositoryBase. Each filter field that is set adds one Where clause, and
 * a field left unset puts no limit on that column. A result whose RowsCount is zero is raised as
 * RegisterNotFoundException rather than returned as an empty page.
 */
using GalraRo.Cliente.Contratos.Atendimento;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Cliente.Atendimento;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Cliente.Atendimento;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using NHibernate.SqlCommand;

namespace GalraRo.Cliente.Repositorios.Atendimento
{
    public class AtendimentoRepository : RepositoryBase<GalraRo.Entidades.Cliente.Atendimento.Atendimento>, IAtendimentoRepository
    {
        public PageMessage<GalraRo.Entidades.Cliente.Atendimento.Atendimento> Listar(FiltrosListarAtendimentoContract filtros)
        {
            // These null locals are only alias targets for the QueryOver lambdas, which NHibernate
            // reads as expressions without dereferencing them.
            Entidades.Cliente.Atendimento.Atendimento atendimento = null;
            Entidades.Cliente.Cliente cliente = null;
            Entidades.Vendedor.Vendedor vendedor = null;

            // Left outer joins keep atendimentos that lack a Cliente or Vendedor row, as long as
            // neither code filter is applied.
            var queryWhere = Session.QueryOver(() => atendimento)
                .JoinAlias(() => atendimento.Cliente, () => cliente, JoinType.LeftOuterJoin)
                .JoinAlias(() => atendimento.Vendedor, () => vendedor, JoinType.LeftOuterJoin);

            if (filtros.CodigoCliente.HasValue)
                queryWhere.Where(() => atendimento.Cliente.Codigo == filtros.CodigoCliente.Value);

            if (!string.IsNullOrEmpty(filtros.CodigoVendedor))
                queryWhere.Where(() => atendimento.Vendedor.Codigo == filtros.CodigoVendedor);

            if (filtros.DataInicial.HasValue)
                queryWhere.Where(() => atendimento.Data >= filtros.DataInicial.Value.GetWithoutTime());

            if (filtros.DataFinal.HasValue)
                queryWhere.Where(() => atendimento.Data <= filtros.DataFinal.Value.ToLastDayTime());

            if (filtros.DataInicialProximoContato.HasValue)
                queryWhere.Where(() => atendimento.DataProximoContato >= filtros.DataInicialProximoContato.Value.GetWithoutTime());

            if (filtros.DataFinalProximoContato.HasValue)
                queryWhere.Where(() => atendimento.DataProximoContato <= filtros.DataFinalProximoContato.Value.ToLastDayTime());

            // When SomenteNaoLidos is false no condition is added, so both read and unread records
            // come back.
            if (filtros.SomenteNaoLidos)
                queryWhere.Where(() => !atendimento.Lido);

            if (filtros.Ordenacao.HasValue)
            {
                // Both orderings are descending. Any other enum value, or a null Ordenacao, adds
                // no OrderBy at all.
                switch (filtros.Ordenacao.Value)
                {
                    case OrdenacaoAtendimento.Data:
                        queryWhere = queryWhere.OrderBy(() => atendimento.Data).Desc;
                        break;

                    case OrdenacaoAtendimento.DataProximoContato:
                        queryWhere = queryWhere.OrderBy(() => atendimento.DataProximoContato).Desc;
                        break;
                }
            }

            var page = queryWhere.Page(new PageMessage()
            {
                ActualPage = filtros.NumeroPagina,
                PageSize = filtros.TamanhoPagina
            });

            // An empty match is reported as an exception, so callers must catch it instead of
            // checking for an empty page.
            if(page.RowsCount == 0) throw new RegisterNotFoundException();

            return page;
        }
    }
}
