/*
 * Checks ConnectionVerifier's minimum server test against a hand-made DbConnection. The connection
 * reports a given server version and answers every scalar query with a given compatibility level.
 * It always claims to be open and creates a Command holding that level. Transactions, readers,
 * parameters and non-query commands throw NotSupportedException, so the verifier must get by with
 * the version string and scalar results.
 */
using System;
using System.Data;
using System.Data.Common;
using VELVORA.Core.Data;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class ConnectionVerifierTests
    {
        /// <summary>A connection that only tells its server version and the database's compatibility level.</summary>
        private class Connection : DbConnection
        {
            private readonly string serverVersion;
            private readonly int compatibilityLevel;

            public Connection(string serverVersion, int compatibilityLevel)
            {
                this.serverVersion = serverVersion;
                this.compatibilityLevel = compatibilityLevel;
            }

            public override string ServerVersion => serverVersion;
            /// <summary>
            /// Each command it creates returns the compatibility level as a boxed int from
            /// ExecuteScalar, whatever its text.
            /// </summary>
            protected override DbCommand CreateDbCommand() => new Command(compatibilityLevel);
            public override string ConnectionString { get; set; }
            public override string Database => "GEObuero";
            public override string DataSource => "server";
            /// <summary>
            /// State is always Open, so code that checks the state before querying finds the
            /// connection ready without calling Open.
            /// </summary>
            public override ConnectionState State => ConnectionState.Open;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { }
            public override void Open() { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
        }

        private class Command : DbCommand
        {
            private readonly int result;
            public Command(int result) => this.result = result;
            /// <summary>
            /// The same result comes back for any CommandText, so the verifier's query text is not
            /// checked here.
            /// </summary>
            public override object ExecuteScalar() => result;
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => null;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override int ExecuteNonQuery() => throw new NotSupportedException();
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => throw new NotSupportedException();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => throw new NotSupportedException();
        }

        [Theory]
        [InlineData("13.00.5026", 130, true)]    // SQL Server 2016
        [InlineData("12.00.6024", 120, false)]   // SQL Server 2014
        public void IsMinSQL2016_AcceptsSqlServer2016(string serverVersion, int compatibilityLevel, bool expected)
        {
            Assert.Equal(expected, ConnectionVerifier.IsMinSQL2016(new Connection(serverVersion, compatibilityLevel)));
        }
    }
}
