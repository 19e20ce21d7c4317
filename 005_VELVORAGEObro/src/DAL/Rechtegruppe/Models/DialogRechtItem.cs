using System.ComponentModel;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    /// <summary>
    /// One dialog of a rights configuration as a grid row: which of its functions the group may
    /// use. The values are read from and written to the dialog's access right; a function the
    /// dialog does not have is not editable and reads as not allowed.
    /// </summary>
    public class DialogRechtItem : INotifyPropertyChanged
    {
        private readonly GBZugriffsrecht zugriffsrecht;

        public DialogRechtItem(GBZugriffsrecht zugriffsrecht, string kategorieName)
        {
            this.zugriffsrecht = zugriffsrecht;
            KategorieName = kategorieName;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string KategorieName { get; }

        public string Name => zugriffsrecht.Caption ?? zugriffsrecht.Name;

        public string Klassenname => zugriffsrecht.ClassName;

        public bool Aufrufen { get => Get(zugriffsrecht.Aufrufen); set => Set(zugriffsrecht.Aufrufen, value, nameof(Aufrufen)); }

        public bool Neu { get => Get(zugriffsrecht.Neu); set => Set(zugriffsrecht.Neu, value, nameof(Neu)); }

        public bool Speichern { get => Get(zugriffsrecht.Speichern); set => Set(zugriffsrecht.Speichern, value, nameof(Speichern)); }

        public bool Löschen { get => Get(zugriffsrecht.Löschen); set => Set(zugriffsrecht.Löschen, value, nameof(Löschen)); }

        /// <summary>
        /// The preview, which the access right keeps as Ansicht.
        /// </summary>
        public bool Vorschau { get => Get(zugriffsrecht.Ansicht); set => Set(zugriffsrecht.Ansicht, value, nameof(Vorschau)); }

        /// <summary>
        /// Creating the document, which the access right keeps as Drucken.
        /// </summary>
        public bool Erzeugen { get => Get(zugriffsrecht.Drucken); set => Set(zugriffsrecht.Drucken, value, nameof(Erzeugen)); }

        public bool Verschmelzen { get => Get(zugriffsrecht.Verschmelzen); set => Set(zugriffsrecht.Verschmelzen, value, nameof(Verschmelzen)); }

        public bool AufrufenEditable => zugriffsrecht.Aufrufen != null;

        public bool NeuEditable => zugriffsrecht.Neu != null;

        public bool SpeichernEditable => zugriffsrecht.Speichern != null;

        public bool LöschenEditable => zugriffsrecht.Löschen != null;

        public bool VorschauEditable => zugriffsrecht.Ansicht != null;

        public bool ErzeugenEditable => zugriffsrecht.Drucken != null;

        public bool VerschmelzenEditable => zugriffsrecht.Verschmelzen != null;

        private static bool Get(RechteObjekt recht) => recht != null && recht.Erlaubt;

        private void Set(RechteObjekt recht, bool value, string propertyName)
        {
            if (recht == null || recht.Erlaubt == value)
                return;
            recht.Erlaubt = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
