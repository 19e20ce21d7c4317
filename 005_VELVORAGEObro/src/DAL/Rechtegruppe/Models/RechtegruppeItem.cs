using System.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    /// <summary>
    /// One rights group row: its name, its rights configuration as XML (Konfig) and the ids of the
    /// process kinds whose documents it may open (Vorgangszugriff, comma-separated).
    /// </summary>
    public class RechtegruppeItem : DataRowItem, IRechtegruppeItem
    {
        public RechtegruppeItem(DataRow row) : base(row)
        {
        }

        public int Id => GetValue<int>("ID");

        public string Name
        {
            get => GetValue<string>("Name");
            set
            {
                if (Name == value)
                    return;
                SetValue("Name", value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Vorgangszugriff
        {
            get => GetValue<string>("Vorgangszugriff");
            set
            {
                if (Vorgangszugriff == value)
                    return;
                SetValue("Vorgangszugriff", value);
                OnPropertyChanged(nameof(Vorgangszugriff));
            }
        }

        public string Konfig
        {
            get => GetValue<string>("Konfig");
            set
            {
                if (Konfig == value)
                    return;
                SetValue("Konfig", value);
                OnPropertyChanged(nameof(Konfig));
            }
        }
    }
}
