/*
 * Reads the IDs of all addresses whose anonym flag is 1, through the injected connector.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// Reads facts about the addresses (GBAdresse).
    /// </summary>
    public class AdressenRepository
    {
        private readonly IDbConnector connector;

        public AdressenRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public IEnumerable<int> GetAnonymisierteAdressIds()
        {
            var ids = new List<int>();
            // The command and reader are disposed when the method returns, after the list is
            // filled. The result is an empty list when no address matches.
            using var command = connector.CreateCommand("SELECT ID FROM GBAdresse WHERE anonym = 1");
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // The single selected column, ID, is read as an int.
                ids.Add(reader.GetInt32(0));
            }
            return ids;
        }
    }
}
