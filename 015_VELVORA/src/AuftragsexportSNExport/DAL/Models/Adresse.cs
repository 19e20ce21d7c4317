/*
 * Presents one address row as an IAdresse, reading each field from the row on access through
 * DataRowItem. Selected is the only writable property; it stores into the Auswahl column and
 * raises a change notification. The name, contact and country fields substitute a placeholder text
 * when GetValue yields null. Street, house number, postcode, place and Adresstypen can still come
 * back null.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models
{
	public class Adresse : DataRowItem, IAdresse
	{
		public bool Selected
		{
			get => GetValue<bool>("Auswahl");
			set
			{
				// Writes and notifies only on a real change, so reassigning the same value raises
				// no event.
				if (Selected == value) { return; }
				SetValue("Auswahl", value);
				OnPropertyChanged(nameof(Selected));
			}
		}

		public int AdresseId => GetValue<int>("ID", null, nameof(AdresseId));
		public string Nachname => GetValue<string>(null, null, nameof(Nachname)) ?? "<Kein Nachname vorhanden>";
		public string Vorname => GetValue<string>(null, null, nameof(Vorname)) ?? "<Kein Vorname vorhanden>";
		public string Firma => GetValue<string>(null, null, nameof(Firma)) ?? "<Keine Firma vorhanden>";
		public string Straße => GetValue<string>("Strasse", null, nameof(Straße));
		public string Hausnummer => GetValue<string>(null, null, nameof(Hausnummer));
		public string Postleitzahl => GetValue<string>(null, null, nameof(Postleitzahl));
		public string Ort => GetValue<string>(null, null, nameof(Ort));
		public string Telefonnummer => GetValue<string>(null, null, nameof(Telefonnummer)) ?? "<Kein Telefonnummer vorhanden>";
		public string Handynummer => GetValue<string>(null, null, nameof(Handynummer)) ?? "<Kein Mobilnummer vorhanden>";
		public string Email => GetValue<string>(null, null, nameof(Email)) ?? "<Kein Email vorhanden>";
		public string Land => GetValue<string>(null, null, nameof(Land)) ?? "<Kein Land vorhanden>";
		public string Adresstypen => GetValue<string>(null, null, nameof(Adresstypen));

		public Adresse(DataRow row) : base(row) { }
	}
}
