/*
 * Creates an order list row in GBAuftragsliste and returns its new identity, converted from the
 * scalar result.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    public class AuftragslistenRepository
    {
        private readonly IDbConnector dbConnector;

        public AuftragslistenRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        public int New(string auftragslisteName)
        {
            // Quotes in the name are doubled, and a null name gives ''. The appended select
            // returns SCOPE_IDENTITY, or @@IDENTITY as a fallback.
            var sql = "insert into GBAuftragsliste (Name) values('" + auftragslisteName?.Replace("'", "''") + "');select coalesce(Scope_Identity(),@@IDENTITY);";
            // The command is built directly and disposed after the scalar read, and
            // Convert.ToInt32 turns the returned value into an int.
            using (var cmd = dbConnector.CreateCommand(sql))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
