using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// The stored control settings (GBBenutzereinstellungenDetails) of one GBBenutzereinstellungen row.
    /// </summary>
    public class BenutzerEinstellungenDetailsRepository : DataRowItemRepository<BenutzerEinstellungenDetails, BenutzerEinstellungenDetails>
    {
        private const string select = @"
SELECT Identifier, #Benutzereinstellungen, Name, Control, DataType, Data
FROM GBBenutzereinstellungenDetails
WHERE #Benutzereinstellungen=?";

        public BenutzerEinstellungenDetailsRepository(IDbConnector connector, int benutzereinstellungenId)
            : base(connector, new SelectQuery(select) { Parameters = new object[] { benutzereinstellungenId } })
        {
            BenutzereinstellungenId = benutzereinstellungenId;
            Load();
        }

        public int BenutzereinstellungenId { get; private set; }

        /// <summary>
        /// A copy of the items, so rows may be deleted while it is walked.
        /// </summary>
        public IEnumerable<BenutzerEinstellungenDetails> Details => Items.ToList();

        /// <summary>
        /// Builds the items anew from the rows of the table.
        /// </summary>
        public void ReloadDetails() => CreateItems();

        public void Add(BenutzerEinstellungenDetails details)
        {
            details.Row["#Benutzereinstellungen"] = BenutzereinstellungenId;
            Attach(details);
        }

        /// <summary>
        /// Moves the settings to another GBBenutzereinstellungen row: the next Save inserts them there.
        /// </summary>
        public void SwitchTo(int benutzereinstellungenId)
        {
            BenutzereinstellungenId = benutzereinstellungenId;
            ((SelectQuery)query).Parameters = new object[] { benutzereinstellungenId };
            foreach (DataRow row in DataTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (row.RowState != DataRowState.Added)
                {
                    row.AcceptChanges();
                    row.SetAdded();
                }
                row["#Benutzereinstellungen"] = benutzereinstellungenId;
            }
        }
    }
}
