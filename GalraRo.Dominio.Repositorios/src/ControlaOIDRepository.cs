/*
 * Hands out new numeric identifiers by incrementing the ULTIMOOID counter in CONTROLAOID and
 * reading the value back.
 */
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using Spring.Transaction.Interceptor;
using Spring.Transaction;

namespace GalraRo.Dominio.Repositorios
{
    public class ControlaOIDRepository : RepositoryBase<ControlaOID>, IControlaOIDRepository
    {
        #region IControlaOIDRepository Members

        /// <summary>
        /// RequiresNew runs the increment in its own transaction, so the new value is committed
        /// separately from the caller's transaction and is not rolled back with it.
        /// </summary>
        [Transaction(TransactionPropagation.RequiresNew)]
        public int ObterNovoOID()
        {
            // The update and the select go in one SQL batch, so the value read is the counter
            // after it was incremented.
            ISQLQuery query = Session.CreateSQLQuery("Update CONTROLAOID set ULTIMOOID=ULTIMOOID+1; Select ULTIMOOID from CONTROLAOID");

            return query.UniqueResult<int>();
        }

        #endregion
    }
}
