// A small working replacement of Spring.NET's ADO.NET provider abstraction, written for GalraRo:
// IDbProvider (implemented by GalraRo.Spring.Data DBProviderAdapter; LocalSessionFactoryObject takes the
// connection string from it), IDbMetadata / DbMetadata and DbProviderFactory as GalraRo.Spring.Data uses them.
using System;
using System.Data;

namespace Spring.Data.Common
{
    public interface IDbProvider
    {
        string ConnectionString { get; set; }

        IDbMetadata DbMetadata { get; }

        IDbCommand CreateCommand();

        object CreateCommandBuilder();

        IDbConnection CreateConnection();

        IDbDataAdapter CreateDataAdapter();

        IDbDataParameter CreateParameter();

        string CreateParameterName(string name);

        string CreateParameterNameForCollection(string name);

        string ExtractError(Exception e);

        bool IsDataAccessException(Exception e);
    }

    /// <summary>
    /// A descrição de um provedor ADO.NET: seus tipos e convenções de parâmetros.
    /// </summary>
    public interface IDbMetadata
    {
        string ProductName { get; }

        Type ConnectionType { get; }

        Type CommandType { get; }

        Type ParameterType { get; }

        Type ExceptionType { get; }

        string ParameterNamePrefix { get; }
    }

    public class DbMetadata : IDbMetadata
    {
        public DbMetadata(string productName, string assemblyName, Type connectionType, Type commandType,
            Type parameterType, Type dataAdapterType, Type commandBuilderType, string commandBuilderDeriveParametersMethod,
            Type parameterDbType, string parameterDbTypeProperty, string parameterIsNullableProperty,
            string parameterNamePrefix, Type exceptionType, bool useParameterNamePrefixInParameterCollection,
            bool useParameterPrefixInSql, bool bindByName, string errorCodeExceptionExpression)
        {
            ProductName = productName;
            AssemblyName = assemblyName;
            ConnectionType = connectionType;
            CommandType = commandType;
            ParameterType = parameterType;
            DataAdapterType = dataAdapterType;
            CommandBuilderType = commandBuilderType;
            CommandBuilderDeriveParametersMethod = commandBuilderDeriveParametersMethod;
            ParameterDbType = parameterDbType;
            ParameterDbTypeProperty = parameterDbTypeProperty;
            ParameterIsNullableProperty = parameterIsNullableProperty;
            ParameterNamePrefix = parameterNamePrefix;
            ExceptionType = exceptionType;
            UseParameterNamePrefixInParameterCollection = useParameterNamePrefixInParameterCollection;
            UseParameterPrefixInSql = useParameterPrefixInSql;
            BindByName = bindByName;
            ErrorCodeExceptionExpression = errorCodeExceptionExpression;
        }

        public string ProductName { get; }
        public string AssemblyName { get; }
        public Type ConnectionType { get; }
        public Type CommandType { get; }
        public Type ParameterType { get; }
        public Type DataAdapterType { get; }
        public Type CommandBuilderType { get; }
        public string CommandBuilderDeriveParametersMethod { get; }
        public Type ParameterDbType { get; }
        public string ParameterDbTypeProperty { get; }
        public string ParameterIsNullableProperty { get; }
        public string ParameterNamePrefix { get; }
        public Type ExceptionType { get; }
        public bool UseParameterNamePrefixInParameterCollection { get; }
        public bool UseParameterPrefixInSql { get; }
        public bool BindByName { get; }
        public string ErrorCodeExceptionExpression { get; }
    }

    /// <summary>
    /// Spring.NET's DbProviderFactory also builds providers through GetDbProvider; this stub holds
    /// only the resource name field.
    /// </summary>
    public static class DbProviderFactory
    {
        /// <summary>
        /// O recurso com definições de provedores adicionais (GalraRo.Spring.Data aponta para o arquivo que grava).
        /// </summary>
        public static string DBPROVIDER_ADDITIONAL_RESOURCE_NAME;
    }
}
