/*
 * Wraps one data row of the document selection as a typed item. Each property reads its column
 * through GetValue, and only Selected can be written.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DokumentAuswahl.DAL
{
    /// <summary>
    /// A document of an order's process in the selection grid; Selected maps the "auswahl" column.
    /// </summary>
    public class DokumentAuswahlItem : DataRowItem, IDokumentAuswahlItem
    {
        public DokumentAuswahlItem(DataRow row) : base(row)
        {
        }

        public bool Selected
        {
            get { return GetValue<bool>("auswahl"); }
            set
            {
                // Setting the same value returns early, so the row is not written and no
                // notification is raised. Only a real change raises PropertyChanged for Selected.
                if (Selected == value)
                    return;

                SetValue("auswahl", value);
                OnPropertyChanged(nameof(Selected));
            }
        }

        /// <summary>
        /// The process ID comes from the row's ID column, and the document from #Dokument.
        /// </summary>
        public int VorgangId => GetValue<int>("ID");
        public int VorgangsartId => GetValue<int>("#Vorgangsart");
        public int? AuftragId => GetValue<int?>("#Auftrag");
        public int? AdresseId => GetValue<int?>("#Adresse");
        public int DokumentId => GetValue<int>("#Dokument");
        public DateTime Datum => GetValue<DateTime>("Datum");
        public string Bemerkung => GetValue<string>("Bemerkung");
        public string Name => GetValue<string>("Name");
    }
}
