using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Facts about the database server the connector is connected to.
    /// </summary>
    public class DatabaseInfo
    {
        private readonly IDbConnector connector;

        public DatabaseInfo(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// The server's version text (@@VERSION).
        /// </summary>
        public string GetServerInfos()
        {
            return connector.ExecuteScalar<string>("select @@VERSION");
        }
    }
}
