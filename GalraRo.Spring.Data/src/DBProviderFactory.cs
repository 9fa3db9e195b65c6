/*
 * Plugs a SQL Server provider into Spring.NET's data layer. The first construction writes an XML
 * object definition naming this class under the given id to a file and points DbProviderFactory's
 * additional-resource setting at it, so the factory can resolve that id to a new instance each
 * time. Each instance creates SqlClient connections, commands, parameters and adapters. A static
 * IConnectionStringAdapter, if set, rewrites the connection string before every connection is
 * created. CreateCommand relies on the connection kept from the most recent CreateConnection call.
 */
using System;
using Spring.Data.Common;
using System.Data;
using System.IO;
using Spring.Objects.Factory;
using System.Data.SqlClient;

namespace GalraRo.Spring.Data
{
    /// <summary>
    /// Hook that transforms the configured connection string just before a connection is created.
    /// </summary>
    public interface IConnectionStringAdapter
    {
        String GetConnectionString(String cs);
    }

    public class DBProviderAdapter : IDbProvider
    {
        #region static init
        /// <summary>
        /// Placeholder {0} receives this class's full type name and {1} the object id; singleton
        /// false makes the container build a new instance per request.
        /// </summary>
        private const String dbConfig = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><objects xmlns=\"http://www.springframework.net\"> <object id=\"{1}\" type=\"{0}\" singleton=\"false\" /></objects>";

        /// <summary>
        /// Process-wide flag, so the definition file is written and registered only by the first
        /// instance constructed; ids passed to later constructors have no effect.
        /// </summary>
        static bool Loaded = false;
        
        /// <summary>
        /// Static, so setting Adapter on any instance changes it for every instance.
        /// </summary>
        static IConnectionStringAdapter adapter = null;
        #endregion

        /// <summary>
        /// Set by CreateConnection and read by CreateCommand.
        /// </summary>
        IDbConnection connection;

        public DBProviderAdapter()
            : this("dbAdditionalProvider")
        {
        }

        public DBProviderAdapter(String dbProviderFactory)
        {
            if (!Loaded)
            {
                // Deleting first replaces a file left from an earlier run; the path is relative to
                // the current working directory.
                if (File.Exists(@".\dbAdditionalProvider.xml")) File.Delete(@".\dbAdditionalProvider.xml");
                File.WriteAllText(@".\dbAdditionalProvider.xml", String.Format(dbConfig, typeof(DBProviderAdapter).FullName, dbProviderFactory));

                // Makes Spring's provider factory load extra provider definitions from the file
                // just written.
                DbProviderFactory.DBPROVIDER_ADDITIONAL_RESOURCE_NAME = "file://dbAdditionalProvider.xml";

                Loaded = true;
            }
        }

        public IConnectionStringAdapter Adapter
        {
            get { return adapter; }
            set { adapter = value; }
        }

        public string ConnectionString { get; set; }

        /// <summary>
        /// CreateConnection must have run first, since connection is null until then.
        /// </summary>
        public System.Data.IDbCommand CreateCommand()
        {
            return connection.CreateCommand();
        }

        public object CreateCommandBuilder()
        {
            return new System.Data.SqlClient.SqlCommandBuilder();
        }

        public System.Data.IDbConnection CreateConnection()
        {
            String cs = ConnectionString;
            // Example: ConnectionString "A" with an adapter that returns "B" connects with "B";
            // with no adapter, "A" is used unchanged.
            if (Adapter != null) cs = Adapter.GetConnectionString(cs);

            connection = new System.Data.SqlClient.SqlConnection(cs);

            return connection;
        }

        public System.Data.IDbDataAdapter CreateDataAdapter()
        {
            return new System.Data.SqlClient.SqlDataAdapter();
        }

        public System.Data.IDbDataParameter CreateParameter()
        {
            return new System.Data.SqlClient.SqlParameter();
        }

        public string CreateParameterName(string name)
        {
            // For name "id" this yields "@id", matching the metadata prefix "@".
            return string.Format("@{0}", name);
        }

        public string CreateParameterNameForCollection(string name)
        {
            // Collection parameters get the "__list_" prefix rather than "@", so "ids" becomes
            // "__list_ids".
            return string.Format("__list_{0}", name);
        }
		
		 public IDbMetadata DbMetadata
        {
            get
            {
                // A new metadata object is built on every read; it names the SqlClient types, uses
                // "@" as parameter prefix and SqlException as the error type, reading the error
                // code from the first entry of its Errors.
                return new DbMetadata(
                  "AdditionalSqlClientMetaData",
                  this.GetType().Assembly.FullName,
                  typeof(SqlConnection),
                  typeof(SqlCommand),
                  typeof(SqlParameter),
                  typeof(SqlDataAdapter),
                  typeof(SqlCommandBuilder), "DeriveParameters",
                  typeof(SqlDbType), "SqlDbType", "IsNullable", "@",
                  typeof(SqlException), true, true, true, "Errors[0].Number.ToString()"
                  );
            }
        }

        public string ExtractError(Exception e)
        {
            return e.Message;
        }

        public bool IsDataAccessException(Exception e)
        {
            // Only SqlException is treated as a data access error; any other exception type gives
            // false.
            return e is SqlException;
        }
    }
}
