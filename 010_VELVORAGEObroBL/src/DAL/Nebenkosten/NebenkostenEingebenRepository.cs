using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Nebenkosten;

namespace VELVORA.GEObüro.DAL.Nebenkosten
{
    /// <summary>
    /// Incidental costs for the entry grid, with the price and billing type of a cost type and the
    /// defaults (date, order) of new rows.
    /// </summary>
    public class NebenkostenEingebenRepository : DataRowItemRepository<NebenkostenItem, INebenkostenItem>
    {
        public NebenkostenEingebenRepository(IDbConnector connector, NebenkostenEingebenQuery query) : base(connector, query)
        {
        }

        /// <summary>
        /// (null, null) when the cost type does not exist.
        /// </summary>
        public (int? AbrechnungsartID, decimal? Preis) GetAbrechnungsartIdUndPreisFrom(int nebenkostenartId)
        {
            using (var command = connector.CreateCommand("SELECT [#Abrechnungsart], Preis FROM GBNebenkostenart WHERE ID = ?"))
            {
                command.Parameters.AddWithValue("@id", nebenkostenartId);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read()) return (null, null);
                    return (reader.IsDBNull(0) ? (int?)null : reader.GetInt32(0),
                            reader.IsDBNull(1) ? (decimal?)null : reader.GetDecimal(1));
                }
            }
        }

        /// <summary>
        /// New rows take date and order as defaults. False while nothing is loaded yet, as the
        /// columns exist only then.
        /// </summary>
        public bool SetDefaultValues(DateTime date, int auftragID)
        {
            if (DataTable == null) return false;

            DataTable.Columns["Datum"].DefaultValue = date;
            DataTable.Columns["#Auftrag"].DefaultValue = auftragID;
            return true;
        }
    }
}
