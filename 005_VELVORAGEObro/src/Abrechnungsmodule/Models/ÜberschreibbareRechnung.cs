/*
 * Row-backed model of an invoice that can be offered for overwriting. Id, AuftragId, VorgangId,
 * Nummer and Gesperrt read and write columns of the wrapped DataRow. Each of these setters skips
 * unchanged values. Auswahl is a selection flag kept in a field. Info is derived from Gesperrt and
 * is not stored. DokumentMonitorBenutzername is read-only.
 */
using VELVORA.Core.Data;
using System.Data;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    public class ÜberschreibbareRechnung : DataRowItem, IÜberschreibbareRechnung, IDataRow, INotifyPropertyChanged
    {
        private bool _auswahl;
        public bool Auswahl
        {
            get { return _auswahl; }
            set { if (_auswahl == value) return; _auswahl = value; OnPropertyChanged("Auswahl"); }
        }

        public int Id { get { return GetValue<int>(); } set { if (Id == value) return; SetValue(value, args: "Id"); OnPropertyChanged("Id"); } }
        public int AuftragId { get { return GetValue<int>("#Auftrag"); } set { if (AuftragId == value) return; SetValue("#Auftrag", value, args: "AuftragId"); OnPropertyChanged("AuftragId"); } }
        public int VorgangId { get { return GetValue<int>("#Vorgang"); } set { if (VorgangId == value) return; SetValue("#Vorgang", value, args: "VorgangId"); OnPropertyChanged("VorgangId"); } }
        public long Nummer { get { return GetValue<long>(); } set { if (Nummer == value) return; SetValue(value); OnPropertyChanged("Nummer"); } }
        /// <summary>
        /// Info depends on Gesperrt, so its change is raised here as well; otherwise bound views
        /// would keep showing the old text.
        /// </summary>
        public bool Gesperrt { get { return GetValue<bool>(); } set { if (Gesperrt == value) return; SetValue(value); OnPropertyChanged("Info"); OnPropertyChanged("Gesperrt"); } }
        public string Info
        {
            get
            {
                // Returns text only for locked invoices; an unlocked invoice yields null.
                return Gesperrt ? "Die Rechnung ist nicht überschreibbar." : null;
            }
        }
        public ÜberschreibbareRechnung(DataRow row) : base(row) { }

        /// <summary>
        /// Reads a column named BenutzerName and passes DokumentMonitorBenutzername as columnName.
        /// </summary>
        public string DokumentMonitorBenutzername { get { return GetValue<string>("BenutzerName", columnName: "DokumentMonitorBenutzername"); } }
    }
}
