/*
 * Registers an EF connection factory, built from a connection string or passed in directly, as
 * this configuration's default.
 */
using System.Data.Entity;

namespace VELVORA.Core.Data {

	public class EFConfiguration : DbConfiguration {

		public EFConfiguration(string connectionString) : this(new EFConnectionFactory(connectionString)) { }

		public EFConfiguration(EFConnectionFactory connectionFactory) {
			SetDefaultConnectionFactory(connectionFactory);
		}
	}
}
