using System;
using SqlKata;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Adresse.Umsätze.Dal
{
    /// <summary>
    /// Reads what the turnover view needs to know about an address beside its turnover rows.
    /// </summary>
    public class UmsätzeRepository
    {
        private readonly IDbConnector connector;

        public UmsätzeRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// Whether any address names the given one as its superior address.
        /// </summary>
        public bool HasUnteradressen(int adresseId)
        {
            var query = new Query("GBAdresse").Where("#Adresse#übergeordnet", adresseId).AsCount();
            using (var command = connector.CreateCommand(query))
            {
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }
    }
}
