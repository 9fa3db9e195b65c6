/*
 * Lists the lot outputs tied to the items of one outgoing invoice by joining each lot output to
 * its invoice item and filtering on that item's invoice code.
 */
namespace GalraRo.Produto.Repositorios.Lote
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Exceptions;
    using Entidades.Fiscal.NotaFiscal.Saida;
    using Entidades.Produto.Lote;
    using GalraRo.Repositorios.Produto.Lote;
    using Spring.Data.NHibernate;

    public class SaidaLoteProdutoRepository :
        RepositoryBase<SaidaLoteProduto>, ISaidaLoteProdutoRepository
    {
        public IList<SaidaLoteProduto> ListarPorNotaFiscal(int codigoNotaFiscal)
        {
            SaidaLoteProduto saidaLoteProdutoAlias = null;
            ItemNotaFiscalSaida itemNotaFiscalAlias = null;

            // JoinAlias defaults to an inner join, so lot outputs without an invoice item are left
            // out.
            var returnValue = this.Session.QueryOver(() => saidaLoteProdutoAlias)
                .JoinAlias(() => saidaLoteProdutoAlias.ItemNotaFiscal, () => itemNotaFiscalAlias)
                .Where(() => itemNotaFiscalAlias.NotaFiscal.Codigo == codigoNotaFiscal)
                .List();

            // Callers never get an empty list: no match raises RegisterNotFoundException instead.
            if (returnValue == null || !returnValue.Any())
                throw new RegisterNotFoundException();

            return returnValue;
        }
    }
}
