/*
 * Parses the generated connection string back into its keys, and checks the application name built
 * from licence, client and user data.
 */
using System.Data.Common;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    /// <summary>
    /// Mono has no OleDbConnectionStringBuilder, so the builder's constructor cannot run here; these
    /// check the connection string it starts from and the program name it signs in with.
    /// </summary>
    public class ConnectionStringTests
    {
        /// <summary>
        /// A host ending in database.windows.net gets mandatory encryption with the certificate
        /// checked. A named local instance gets optional encryption and trusts the certificate.
        /// </summary>
        [Theory]
        [InlineData("VELVORA-VB01.database.windows.net", "Mandatory", "False")]
        [InlineData(@"srv\GEO", "Optional", "True")]
        public void CreateConnectionString_EncryptsAndChecksTheCertificateForAzureOnly(string server, string encryption, string trustCertificate)
        {
            // DbConnectionStringBuilder splits the string into keys, so the values are checked
            // whatever the key order.
            var connection = new DbConnectionStringBuilder { ConnectionString = GbConnectionStringBuilder.CreateConnectionString("VB01", server) };

            Assert.Equal(server, connection["Data Source"]);
            Assert.Equal("VB01", connection["Initial Catalog"]);
            Assert.Equal(encryption, connection["Use Encryption for Data"]);
            Assert.Equal(trustCertificate, connection["Trust Server Certificate"]);
            Assert.Equal(GbConnectionStringBuilder.MaxPoolSize.ToString(), connection["Max Pool Size"]);
        }

        [Theory]
        [InlineData(false, "C7_PC1")]
        [InlineData(true, "C7_PC1#42")]
        public void DbApplicationName_NamesTheUserOnlyForALicencePerUser(bool benutzerLizenz, string clientName)
        {
            // Computer id C7 and client PC1 give C7_PC1. A per-user licence appends "#" and the
            // user id 42.
            var lizenz = Fake<ILizenzManager>.Of(("ComputerId", "C7"), ("IsBenutzerLizenz", benutzerLizenz));
            var name = new DbApplicationName(lizenz, Fake<ISystemInfo>.Of(("GetClientName", "PC1")), Fake<IGEObüroParameter>.Of(("UserID", 42)));

            Assert.Equal(clientName, name.GetClientName());
            // The product name ends with the same client name after a "#".
            Assert.EndsWith("#" + clientName, name.GetProductName());
        }
    }
}
