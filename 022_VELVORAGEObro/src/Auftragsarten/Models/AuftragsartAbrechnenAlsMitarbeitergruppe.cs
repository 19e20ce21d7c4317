/*
 * Wraps one row that links an order type to an employee group, for binding. Auswahl presents the
 * #Auftragsart column as a checkbox: checked means the column is null, and unchecked means it
 * holds DefaultAuftragsartId, an extra column the loading query supplies.
 */
namespace VELVORA.GEObüro.Auftragsarten.Models
{
    using System.Data;
    using VELVORA.Core.Data;

    public class AuftragsartAbrechnenAlsMitarbeitergruppe : DataRowItem, IAuftragsartAbrechnenAlsMitarbeitergruppe
    {
        public bool Auswahl
        {
            get => AuftragsartId == null;

            set
            {
                if (Auswahl == value)
                    return;

                // Unchecking writes the default type id back, and checking writes null. The
                // AuftragsartId setter then raises the change notices for both properties.
                AuftragsartId = value == false ? DefaultAuftragsartId : null;
                OnPropertyChanged(nameof(Auswahl));
            }
        }

        public int? AuftragsartId
        {
            get => GetValue<int?>("#Auftragsart");
            set
            {
                if (Equals(AuftragsartId, value))
                    return;

                SetValue("#Auftragsart", value);
                // Auswahl is derived from this column, so it is announced even when the change
                // comes directly through AuftragsartId.
                OnPropertyChanged(nameof(Auswahl));
                OnPropertyChanged(nameof(AuftragsartId));
            }
        }

        public int MitarbeitergruppeId
        {
            get => GetValue<int>("#Mitarbeitergruppe");
            set
            {
                if (MitarbeitergruppeId == value)
                    return;

                SetValue("#Mitarbeitergruppe", value);
                OnPropertyChanged(nameof(MitarbeitergruppeId));
            }
        }

        public int DefaultAuftragsartId
        {
            get => GetValue<int>("DefaultAuftragsartId");
            set
            {
                if (DefaultAuftragsartId == value)
                    return;

                SetValue("DefaultAuftragsartId", value);
                OnPropertyChanged(nameof(DefaultAuftragsartId));
            }
        }

        public AuftragsartAbrechnenAlsMitarbeitergruppe(DataRow row) : base(row)
        {

        }
    }
}
