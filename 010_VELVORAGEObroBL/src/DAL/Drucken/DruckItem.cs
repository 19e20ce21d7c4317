/*
 * Wraps one entry of the pending print list loaded by DruckQuery. It turns drucken, Datum and
 * DruckMeldung into a DruckStatus and builds a display name. Settable properties write through to
 * the row and raise notifications only on a real change; Status and Meldung also re-announce
 * DruckStatus because it is derived from them. Name and DokumentInfoId live only in the object,
 * not in the row. DruckRepository.MarkForPrint sets Host, DruckStatus, DruckDatum and
 * DruckBenutzerId on these items.
 */
using System;
using System.Data;
using System.Text;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using MultiLang;

namespace VELVORA.GEObüro.DAL.Drucken
{
	public class DruckItem : DataRowItem, IDruckItem
	{
		/// <summary>
		/// An explicit name overrides the generated one. Null or empty falls back to
		/// CreateDisplayName.
		/// </summary>
		private string name;
		/// <summary>
		/// Backing field for DokumentInfoId. It is kept outside the data row.
		/// </summary>
		private int? ne;
		
        #region Fields mapping
		public int Id => GetValue<int>("ID");
		public DateTime? Datum => GetValue<DateTime?>("Datum");
		public bool? Status
		{
			get => GetValue<bool?>("drucken");
			set
			{
				if (Nullable.Equals(Status, value)) return;
                SetValue("drucken", value);
                OnPropertyChanged(nameof(DruckStatus));
				OnPropertyChanged(nameof(Status));
			}
		}
        public DruckStatus DruckStatus
        {
            get
            {
                // A missing Datum is checked first, so the placeholder row from
                // DruckRepository.OnLoaded is Ohne whatever drucken holds. Example: null drucken
                // with message "Papierstau" is Fehler, null with "Ausgeführt." or no message is
                // Zurückgestellt, true is Bereit, and false is Erledigt.
                if(IsNoPrintJob()) return DruckStatus.Ohne;
                if (Status is null)
                {
                    if (string.IsNullOrEmpty(Meldung) == false && Meldung != "Ausgeführt.") return DruckStatus.Fehler;
                    else return DruckStatus.Zurückgestellt;
                }
                if (Status.Value) return DruckStatus.Bereit;
                else return DruckStatus.Erledigt;
            }
            set
            {
                // When drucken is already null, the Status setter returns early, so switching
                // between Fehler and Zurückgestellt here writes nothing and only the notification
                // below is raised.
                if (DruckStatus == value) return;
                switch (value)
                {
                    case DruckStatus.Bereit:
                        Status = true;
                        break;
                    case DruckStatus.Erledigt:
                        Status = false;
                        break;  
                    // Every other state, including Fehler and Ohne, maps to a null
                    // "drucken"; they are then told apart only by Datum and Meldung.
                    default:
                        Status = null;
                        break;
                }
                OnPropertyChanged(nameof(DruckStatus));
            }
        }
        /// <summary>
        /// The placeholder row has a DBNull Datum, so it counts as having no print job.
        /// </summary>
        private bool IsNoPrintJob() => Datum is null;

        public string Name
		{
			get => String.IsNullOrEmpty(name) ? CreateDisplayName() : name;
			set
			{
				if (String.Equals(name, value, StringComparison.Ordinal)) return;
				name = value;
				OnPropertyChanged(nameof(Name));
			}
		}
		public string DokumentName => GetValue<string>("DokumentName");
		public int DokumentId => GetValue<int>("DokumentId");
		public string DokumentTyp => GetValue<string>("DokumentTyp");
		public int? AuftragId => GetValue<int?>("#Auftrag", row: null, columnName: nameof(AuftragId));
		public string Auftrag => GetValue<string>("Auftrag");
		public int? AdressId => GetValue<int?>("#Adresse", row: null, columnName: nameof(AdressId));
		public string Adresse => GetValue<string>("Adresse");
		public bool? SofortLöschen
		{
			get => GetValue<bool?>("sofort_löschen");
			set
			{
				if (Nullable.Equals(SofortLöschen, value)) return;
				SetValue("sofort_löschen", value);
				OnPropertyChanged(nameof(SofortLöschen));
			}
		}
		public string Meldung
		{
			get => GetValue<string>("DruckMeldung");
			set
			{
				if (string.Equals(Meldung, value, StringComparison.Ordinal)) return;
				SetValue("DruckMeldung", value);
				// The message decides between Fehler and Zurückgestellt, so DruckStatus must
				// be re-announced as well.
				OnPropertyChanged(nameof(DruckStatus));
				OnPropertyChanged(nameof(Meldung));
			}
		}
		public string Host
		{
			get => GetValue<string>("DruckHost");
			set
			{
				if (string.Equals(Host, value, StringComparison.Ordinal)) return;
				SetValue("DruckHost", value);
				OnPropertyChanged(nameof(Host));
			}
		}
		public DateTime? DruckDatum
		{
			get => GetValue<DateTime?>("DruckStart");
			set
			{
				if (Nullable.Equals(DruckDatum, value)) return;
				SetValue("DruckStart", value);
				OnPropertyChanged(nameof(DruckDatum));
			}
		}
		public int? DruckBenutzerId
		{
			get => GetValue<int?>("#Benutzer#Übergeben_von");
			set
			{
				if (Nullable.Equals(DruckBenutzerId, value)) return;
				SetValue("#Benutzer#Übergeben_von", value);
				OnPropertyChanged(nameof(DruckBenutzerId));
			}
		}

		/// <summary>
		/// Example: DokumentId 42 and DokumentTyp ".pdf" give "42.pdf".
		/// </summary>
		public string Datei => DokumentId + DokumentTyp;

		public int? DokumentInfoId
		{
			get => ne;
			set
			{
				if (Nullable.Equals(ne, value)) return;
				ne = value;
				OnPropertyChanged(nameof(DokumentInfoId));
			}
		}

		#endregion

		public DruckItem(DataRow row) : base(row) { }

		/// <summary>
		/// A positive ID marks a row that came from the table.
		/// </summary>
		private bool IsDbItem() => Id > 0;

		private string CreateDatumString()
		{
			// Today gives an empty string, one day back the localized "gestern", two days back
			// "vorgestern", and anything older the short date. A row that is not from the table
			// also gives an empty string.
			if ((Datum?.Date != DateTime.Today) && IsDbItem())
			{
				if (Datum?.Date == DateTime.Today.AddDays(-1))
				{
					return ml.ml_string(2632, "gestern");
				}
				if (Datum?.Date == DateTime.Today.AddDays(-2))
				{
					return ml.ml_string(2642, "vorgestern");
				}

				return Datum?.ToShortDateString() ?? string.Empty;
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Example: an item from yesterday at 14:30 with Auftrag "A-17" shows "gestern 14:30 | A-17
		/// | " followed by DokumentName. For today, the date part is empty and no leading space is
		/// added. Auftrag wins over Adresse, and a row that is not from the table shows only
		/// DokumentName.
		/// </summary>
		private string CreateDisplayName()
		{
			var sb = new StringBuilder(40);
			if (IsDbItem())
			{
				sb.Append(CreateDatumString());
				if (sb.Length > 0) sb.Append(' ');
				sb.Append(Datum?.ToShortTimeString());
				if (!string.IsNullOrEmpty(Auftrag))
				{
					sb.Append(" | ");
					sb.Append(Auftrag);
				}
				else if (!string.IsNullOrEmpty(Adresse))
				{
					sb.Append(" | ");
					sb.Append(Adresse);
				}
				sb.Append(" | ");
			}
			sb.Append(DokumentName);
			return sb.ToString();
		}
    }
}
