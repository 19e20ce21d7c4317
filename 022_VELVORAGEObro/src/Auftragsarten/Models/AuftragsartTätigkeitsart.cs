/*
 * Wraps a GBAuftragsartTätigkeitsart row as a bindable item whose properties read and write the
 * row's columns. Auswahl is derived: it is true when #Auftragsart is null, and setting it writes
 * either null or DefaultAuftragsartId into that column. Each setter returns early when the value
 * is unchanged, so no change notification is raised.
 */
using System.Data;
using System.Data.SqlClient;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Auftragsarten.Models {
    public class AuftragsartTätigkeitsart : DataRowItem, IAuftragsartTätigkeitsart {
        public bool Auswahl {
            get => AuftragsartId == null;
            set {
                if (Auswahl == value) {
                    return;
                }

                // With DefaultAuftragsartId 5, setting Auswahl to false stores 5 and setting it to
                // true stores null; the AuftragsartId setter has already raised Auswahl, so it is
                // raised twice.
                AuftragsartId = value ? null : (int?)DefaultAuftragsartId;
                OnPropertyChanged(nameof(Auswahl));
            }
        }

        #region IAuftragsartTätigkeitsart Members

        public int? AuftragsartId {
            get => GetValue<int?>("#Auftragsart");
            set {
                if (Equals(AuftragsartId, value)) {
                    return;
                }

                SetValue("#Auftragsart", value);
                // Auswahl is raised as well because its value is derived from this column.
                OnPropertyChanged(nameof(Auswahl));
                OnPropertyChanged(nameof(AuftragsartId));
            }
        }

        public int TätigkeitsartId {
            get => GetValue<int>("#Tätigkeitsart");
            set {
                if (TätigkeitsartId == value) {
                    return;
                }

                SetValue("#Tätigkeitsart", value);
                OnPropertyChanged(nameof(TätigkeitsartId));
            }
        }

        public int DefaultAuftragsartId {
            // Comes from the constant column that AuftragsartTätigkeitsartenQuery adds to each
            // row.
            get => GetValue<int>("DefaultAuftragsartId");
            set {
                if (DefaultAuftragsartId == value) {
                    return;
                }

                SetValue("DefaultAuftragsartId", value);
                OnPropertyChanged(nameof(DefaultAuftragsartId));
            }
        }

        #endregion

        public AuftragsartTätigkeitsart(DataRow row) : base(row) {
        }
    }
}
