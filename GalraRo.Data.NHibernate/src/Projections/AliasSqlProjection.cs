/*
 * Criteria projection that emits a given SQL fragment as a single result column that is neither
 * aggregate nor grouped. The column is named by the caller's alias and typed by the given IType.
 */
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Type;

namespace GalraRo.Data.NHibernate.Projections
{
    /// <summary>
    /// A SQL expression projected under an alias, where {alias0}, {alias1}... stand for the columns
    /// of the property projections passed after the type, in that order.
    /// </summary>
    public class AliasSqlProjection : SimpleProjection
    {
        private readonly string _sql;
        private readonly string _alias;
        private readonly IType _tipo;
        /// <summary>
        /// Every entry is cast to IPropertyProjection when the SQL is rendered, so each one must be
        /// a property projection or rendering throws InvalidCastException.
        /// </summary>
        private readonly IProjection[] _projecoes;

        public AliasSqlProjection(string sql, string alias, IType tipo, params IProjection[] projecoes)
        {
            _sql = sql;
            _alias = alias;
            _tipo = tipo;
            _projecoes = projecoes;
        }

        public override bool IsAggregate => false;

        public override bool IsGrouped => false;

        public override string[] Aliases => new[] { _alias };

        /// <summary>
        /// Each {aliasN} is replaced with the column of projection N, and the first column alias
        /// for this position is appended. For example "upper({alias0})" with a projection on Nome
        /// becomes upper(column of Nome) as that alias; placeholders without a matching projection
        /// stay in the text.
        /// </summary>
        public override SqlString ToSqlString(ICriteria criteria, int position, ICriteriaQuery criteriaQuery)
        {
            var sql = _sql;

            for (int i = 0; i < _projecoes.Length; i++)
                sql = sql.Replace("{alias" + i + "}", criteriaQuery.GetColumn(criteria, ((IPropertyProjection)_projecoes[i]).PropertyName));

            return new SqlString(sql + " as " + GetColumnAliases(position, criteria, criteriaQuery).First());
        }

        public override SqlString ToGroupSqlString(ICriteria criteria, ICriteriaQuery criteriaQuery)
        {
            // IsGrouped is false, so a group-by rendering is refused with a QueryException.
            throw new QueryException("AliasSqlProjection não é agrupada.");
        }

        public override IType[] GetTypes(ICriteria criteria, ICriteriaQuery criteriaQuery)
        {
            return new[] { _tipo };
        }
    }
}
