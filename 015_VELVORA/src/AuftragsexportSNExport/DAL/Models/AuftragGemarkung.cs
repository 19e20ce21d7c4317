/*
 * Wraps one Gemarkung row of an Auftrag for selection in a list. Selected writes to the Auswahl
 * column, while Flurstück can be overridden in memory without touching the row. The ids, the
 * Katasteramt fields and the Flurstücksinfo fields are read from the row on every access, several
 * of them as nullable values.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models
{
	public class AuftragGemarkung : DataRowItem, IAuftragGemarkung
	{
		/// <summary>
		/// In-memory override for Flurstück; null means the row's column is used.
		/// </summary>
		private string flurstück;

		public bool Selected
		{
			get => GetValue<bool>("Auswahl");
			set
			{
				if (Selected == value) { return; }
				SetValue("Auswahl", value);
				OnPropertyChanged(nameof(Selected));
			}
		}

		public int Id => GetValue<int>("ID", null, nameof(Id));
		public int AuftragId => GetValue<int>("#Auftrag", null, nameof(AuftragId));
		public int GemarkungId => GetValue<int>("#Gemarkung", null, nameof(GemarkungId));
		public string Flur => GetValue<string>("Flur", null, nameof(Flur));

		public string Flurstück
		{
			// Assigning null clears the override, so the getter falls back to the row's Flurstück
			// column again.
			get => flurstück ?? GetValue<string>("Flurstück", null, nameof(Flurstück));
			set
			{
				// Ordinal comparison: a change of letter case counts as a change and raises a
				// notification.
				if (string.Equals(flurstück, value, System.StringComparison.Ordinal)) { return; }
				flurstück = value;
				OnPropertyChanged(nameof(Flurstück));
			}
		}

		public int? AdresseId => GetValue<int?>("#Adresse", null, nameof(AdresseId));
		public int? KatasteramtAdressId => GetValue<int?>("#Adresse#Katasteramt", null, nameof(KatasteramtAdressId));
		public string KatasteramtKurzname => GetValue<string>(null, null, nameof(KatasteramtKurzname));
		public int? FlurstücksinfoId => GetValue<int?>("#Flurstücksinfo", null, nameof(FlurstücksinfoId));
		public string Name => GetValue<string>("Name", null, nameof(Name));
		public string Gemarkungsschlüssel => GetValue<string>("Gemarkungsschlüssel", null, nameof(Gemarkungsschlüssel));
		public string FlurstuecksinfoKurzname => GetValue<string>("FlurstuecksinfoKurzname", null, nameof(FlurstuecksinfoKurzname));

		public AuftragGemarkung(DataRow row) : base(row) { }
	}
}
