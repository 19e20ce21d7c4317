/*
 * Wraps one data row and exposes its columns as typed properties through the base class's GetValue
 * and SetValue. Only the selection flag is writable, and writing it raises a change notification.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSN.Model
{
    public class Ansatz : DataRowItem, IAnsatz
    {
        public bool Selected
        {
            get { return GetValue<bool>("Auswahl"); }
            set
            {
                // An unchanged value returns early, so the row is not written and no redundant
                // change notification is raised.
                if (Selected == value)
                    return;

                SetValue("Auswahl", value);
                OnPropertyChanged(nameof(Selected));
            }
        }

        public int AnsatzId => GetValue<int>("ID");

        public int AuftragId => GetValue<int>("#Auftrag");

        public string Ansatzname => GetValue<string>("Ansatzname");

        public bool ÜbernahmegebührenAutomatikExists => !string.IsNullOrEmpty(GetValue<string>("ÜbernahmegebührenAutomatik"));

        public Ansatz(DataRow row) : base(row) { }
    }
}
