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

        /// <summary>
        /// The data files of an Express edition may hold at most 10 GB.
        /// </summary>
        private const decimal ExpressDatenbankspeicherInGByte = 10m;

        public bool IsSqlServerExpress()
        {
            return connector.ExecuteScalar<string>(Queries.Database.SelectServerEdition)?.IndexOf("Express", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public bool IsFulltextFeatureInstalled()
        {
            return connector.ExecuteScalar<int?>(Queries.Database.SelectIsFulltextFeatureInstalled) == 1;
        }

        /// <summary>
        /// How much of the Express edition's limit the data files take, in percent.
        /// </summary>
        public decimal GetBelegterExpressDatenbankspeicherInProzent()
        {
            return connector.ExecuteScalar<decimal>(Queries.Database.SelectBelegterDatenbankspeicherInGByte) / ExpressDatenbankspeicherInGByte * 100m;
        }

        /// <summary>
        /// The most the data files may hold, in MB: the Express edition's limit; 0 for editions without one.
        /// </summary>
        public int GetMaxDatabaseSizeMB()
        {
            return IsSqlServerExpress() ? (int)(ExpressDatenbankspeicherInGByte * 1024m) : 0;
        }

        /// <summary>
        /// What the data files take, in MB.
        /// </summary>
        public float GetUsedSize()
        {
            return (float)(connector.ExecuteScalar<decimal>(Queries.Database.SelectBelegterDatenbankspeicherInGByte) * 1024m);
        }
    }
}
