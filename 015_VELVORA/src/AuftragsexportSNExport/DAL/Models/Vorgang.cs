/*
 * Maps one Vorgang row to IVorgang. Ids, date, remark and name are read from the row on each
 * access. Selected and Datentyp write straight back into the row, and each raises a change
 * notification only when the value differs.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models
{
	public class Vorgang : DataRowItem, IVorgang
	{
		public bool Selected
		{
			get => GetValue<bool>("Auswahl");
			set
			{
				// Compares against the current Auswahl value first, so reassignment neither writes
				// nor notifies.
				if (Selected == value) { return; }
				SetValue("Auswahl", value);
				OnPropertyChanged(nameof(Selected));
			}
		}

		public int VorgangId => GetValue<int>("ID", null, nameof(VorgangId));
		public int VorgangsartId => GetValue<int>("#Vorgangsart", null, nameof(VorgangsartId));
		public int? AuftragId => GetValue<int?>("#Auftrag", null, nameof(AuftragId));
		public int? AdresseId => GetValue<int?>("#Adresse", null, nameof(AdresseId));
		public int DokumentId => GetValue<int>("#Dokument", null, nameof(DokumentId));
		public DateTime Datum => GetValue<DateTime>("Datum", null, nameof(Datum));
		public string Bemerkung => GetValue<string>("Bemerkung", null, nameof(Bemerkung));
		public string Name => GetValue<string>("Name", null, nameof(Name));

		public string Datentyp
		{
			get => GetValue<string>("Datentyp", null, nameof(Datentyp));
			set
			{
				// Ordinal comparison, so only an exact character-for-character match skips the
				// write and the notification.
				if (string.Equals(Datentyp, value, StringComparison.Ordinal)) { return; }
				SetValue("Datentyp", value);
				OnPropertyChanged(nameof(Datentyp));
			}
		}

		public Vorgang(DataRow row) : base(row) { }
	}
}
