using System.ComponentModel;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    /// <summary>
    /// Whether a rights group may open the documents of one process kind.
    /// </summary>
    public class RechtegruppeVorgangsartItem : INotifyPropertyChanged
    {
        private bool zugriff;

        public RechtegruppeVorgangsartItem(int id, string name, string kurzname, bool zugriff)
        {
            Id = id;
            Name = name;
            Kurzname = kurzname;
            this.zugriff = zugriff;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public int Id { get; }

        public string Name { get; }

        public string Kurzname { get; }

        /// <summary>
        /// Short and long name together, as the grid shows the process kind.
        /// </summary>
        public string Vorgangsart => $"{Kurzname} {Name}".Trim();

        public bool Zugriff
        {
            get => zugriff;
            set
            {
                if (zugriff == value)
                    return;
                zugriff = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Zugriff)));
            }
        }
    }
}
