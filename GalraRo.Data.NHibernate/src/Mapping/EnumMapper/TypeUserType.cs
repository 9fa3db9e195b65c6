/*
 * NHibernate user type that maps an enum property to one string column, converting through
 * EnumConverter in both directions.
 */
using System;
using System.Data;
using System.Data.Common;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace GalraRo.Data.NHibernate.Mapping.EnumMapper
{
    /// <summary>
    /// Stores an enum in a text column as the code of its [StringValue] and reads it back.
    /// </summary>
    public class TypeUserType<TEnum> : IUserType where TEnum : struct
    {
        public SqlType[] SqlTypes => new[] { NHibernateUtil.String.SqlType };

        public Type ReturnedType => typeof(TEnum);

        public bool IsMutable => false;

        /// <summary>
        /// Boxed enum values are compared by value, so two boxes of the same member are equal.
        /// </summary>
        public new bool Equals(object x, object y) => object.Equals(x, y);

        public int GetHashCode(object x) => x?.GetHashCode() ?? 0;

        /// <summary>
        /// Reads the first named column as a string, which is null for a database null, and passes
        /// it to EnumConverter.
        /// </summary>
        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            var codigo = (string)NHibernateUtil.String.NullSafeGet(rs, names[0], session);
            return EnumConverter<TEnum>.ToEnum(codigo);
        }

        /// <summary>
        /// A null property is written as DBNull; any other value is written as the code
        /// EnumConverter produces.
        /// </summary>
        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            ((IDataParameter)cmd.Parameters[index]).Value = value == null ? (object)DBNull.Value : EnumConverter<TEnum>.ToCodigo(value);
        }

        /// <summary>
        /// The values are immutable enums, so copying, merging and caching all pass the same value
        /// through unchanged.
        /// </summary>
        public object DeepCopy(object value) => value;

        public object Replace(object original, object target, object owner) => original;

        public object Assemble(object cached, object owner) => cached;

        public object Disassemble(object value) => value;
    }
}
