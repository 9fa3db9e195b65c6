/*
 * Reads a seller's password-change history through the NHibernate session: one query fetches the
 * latest change, the other checks whether a candidate password was already used, unless a system
 * parameter allows reuse.
 */
using GalraRo.Comum;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using System.Linq;

namespace GalraRo.Vendedor.Repositorios
{
    /// <summary>
    /// GalraRo.Vendedor.Repositorios.NH
    /// </summary>
    public class HistoricoSenhaVendedorRepository : RepositoryBase<HistoricoSenhaVendedor>, IHistoricoSenhaVendedorRepository
    {
        /// <summary>
        /// Sorting by DataTroca descending and taking one row yields the newest entry, or null when
        /// the seller has no history.
        /// </summary>
        public HistoricoSenhaVendedor ObterUltimaAlteracao(string codigoVendedor)
        {
            return Session.QueryOver<HistoricoSenhaVendedor>()
                .Where(q => q.Vendedor.Codigo == codigoVendedor)
                .OrderBy(q => q.DataTroca).Desc
                .Take(1)
                .SingleOrDefault();
        }

        public bool SenhaJaUtilizada(string codigoVendedor, string senha)
        {
            // When this parameter equals "S", reuse is allowed, so no query runs and false is
            // returned.
            if (!Parametro.Igual("PERMITE_INFORMAR_SENHA_UTILIZADA_TROCA_SENHA_VENDEDOR", "S", false))
            {
                // The candidate is encrypted before comparing, so it matches only history rows
                // stored in that same encrypted form.
                int senhaRepetida = Session.QueryOver<HistoricoSenhaVendedor>()
                    .Where(q => q.Vendedor.Codigo == codigoVendedor)
                    .Where(q => q.SenhaVendedor == Core.Security.Cryptography.MUCryptor.Crypt(senha, 11))
                    .Select(Projections.RowCount())
                    .SingleOrDefault<int>();

                return senhaRepetida > 0;
            }
            return false;
        }

    }
}
