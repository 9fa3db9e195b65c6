/*
 * Queries Pessoa records by the code of their Item or by CPF/CNPJ. It also reads the franchise
 * sale-area code that a person stores as a numeric Aditivo.
 */
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Comum.Relatorio;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class PessoaRepository : RepositoryBase<Pessoa>, IPessoaRepository
    {
        #region IPessoaRepository Members

        public int? ObterCodigoAreaVendaFranquia(string cnpjFranquia)
        {
            Pessoa pessoaAlias = null;
            Aditivo aditivoAlias = null;

            // Joins the person's Aditivos and keeps the one whose DadoAdicional is
            // AreaVendaPrecoCompraFranquia. The query expects at most one such row for the CNPJ.
            // Reading the value as object lets a missing row come back as null, not 0.
            object valorNumerico = Session.QueryOver(() => pessoaAlias)
                .JoinAlias(() => pessoaAlias.Aditivos, () => aditivoAlias)
                .Where(() => pessoaAlias.CpfCnpj == cnpjFranquia)
                .Where(() => aditivoAlias.DadoAdicional.Codigo == CodigosDadoAdicional.AreaVendaPrecoCompraFranquia.ToInt32())
                .Select(Projections.Property(() => aditivoAlias.ValorNumerico))
                .SingleOrDefault<object>();

            // A missing value becomes a null int?, so callers can tell "not set" apart from a
            // stored 0.
            return valorNumerico == null ? (int?)null : valorNumerico.ToInt32();
        }

        public Pessoa Obter(int codigo)
        {
            Pessoa pessoaAlias = null;

            // Matches on the code of the person's Item, not on the Pessoa's own key.
            return Session.QueryOver(() => pessoaAlias)
                .Where(() => pessoaAlias.Item.Codigo ==  codigo)
                .SingleOrDefault();
        }

        /// <summary>
        /// Obtém uma pessoa pelo CPF ou CNPJ.
        /// </summary>
        /// <param name="numeroCpfCnpj">Número do CPF ou do CNPJ.</param>
        /// <returns>Pessoa, null se não encontrado</returns>
        public Pessoa ObterPorCpfCnpj(string numeroCpfCnpj)
        {
            Pessoa pessoaAlias = null;

            // Take(1) returns the first person when several records share the same number.
            return Session.QueryOver(() => pessoaAlias)
                .Where(() => pessoaAlias.CpfCnpj == numeroCpfCnpj)
                .Take(1)
                .SingleOrDefault();
        }

        #endregion
    }
}
