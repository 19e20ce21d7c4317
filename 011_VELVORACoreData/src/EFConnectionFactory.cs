/*
 * Creates SQL Server connections for Entity Framework. A connection string given at construction
 * overrides the name or string that EF passes in, and when it is null the passed value is used.
 */
using System.Data.Common;
using System.Data.Entity.Infrastructure;

namespace VELVORA.Core.Data {

	public class EFConnectionFactory : IDbConnectionFactory {
		private readonly string connectionString;
		public EFConnectionFactory(string connectionString = null) {
			this.connectionString = connectionString;
		}

		public DbConnection CreateConnection(string nameOrConnectionString) {
			return new SqlConnectionFactory().CreateConnection(connectionString ?? nameOrConnectionString);
		}
	}
}
