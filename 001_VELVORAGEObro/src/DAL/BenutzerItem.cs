/*
 * Presents one user row through DataRowItem as typed properties. These cover the name fields, a
 * dictation mark, a signature text, a colour, a phone address, a web-app flag and the nullable ids
 * of the rights group and the two document-remark settings. The setters shown compare with the
 * current value and write the named column only on a change, then notify. ResetPassword writes the
 * Passwort column directly, without an event.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class BenutzerItem: DataRowItem, IBenutzerItem, IDataRow
	{
		#region Properties
		public int Id => GetValue<int>("ID");
		public string Kurzname
		{
			get => GetValue<string>("Kurzname");
			set
			{
	            if (string.Equals(Kurzname, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Kurzname", value);
				OnPropertyChanged(nameof(Kurzname));
			}
		}
		public string Name
		{
			get => GetValue<string>("Name");
			set
			{
	            if (string.Equals(Name, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Name", value);
				OnPropertyChanged(nameof(Name));
			}
		}
		public int? RechtegruppeId
		{
			// Columns whose names start with # hold ids. This one is nullable, and int? equality
			// treats null against null as equal, so repeated clearing is a no-op.
			get => GetValue<int?>("#Rechtegruppe");
			set
			{
				if (RechtegruppeId == value)
					return;
				SetValue("#Rechtegruppe", value);
				OnPropertyChanged(nameof(RechtegruppeId));
			}
		}
		public string Diktatzeichen
		{
			get => GetValue<string>("Diktatzeichen");
			set
			{
	            if (string.Equals(Diktatzeichen, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Diktatzeichen", value);
				OnPropertyChanged(nameof(Diktatzeichen));
			}
		}
		public string Unterschrift
		{
			get => GetValue<string>("Unterschrift");
			set
			{
	            if (string.Equals(Unterschrift, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Unterschrift", value);
				OnPropertyChanged(nameof(Unterschrift));
			}
		}
		public int? Farbe
		{
			get => GetValue<int?>("Farbe");
			set
			{
				if (Farbe == value)
					return;
				SetValue("Farbe", value);
				OnPropertyChanged(nameof(Farbe));
			}
		}
		public bool? Gesperrt
		{
			get => GetValue<bool?>("Gesperrt");
			set
			{
				if (Gesperrt == value)
					return;
				if (value.HasValue)
					SetValue(value);
				OnPropertyChanged(nameof(Gesperrt));
			}
		}
		public string TapiAdress
		{
			// Reads and writes the column TapiAddress. Only this column string decides which field
			// is used.
			get => GetValue<string>("TapiAddress");
			set
			{
	            if (string.Equals(TapiAdress, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("TapiAddress", value);
				OnPropertyChanged(nameof(TapiAdress));
			}
		}
		public bool WepApp
		{
			// Backed by the WebApp column. The property name WepApp is what callers bind to.
			get => GetValue<bool>("WebApp");
			set
			{
				if (WepApp == value)
					return;
				SetValue("WebApp", value);
				OnPropertyChanged(nameof(WepApp));
			}
		}
		public int? DokumentbermerkungenLesenId
		{
			// The whole string, including both # parts, must match the table column exactly,
			// because the row is indexed by it.
			get => GetValue<int?>("#DokumentBemerkung#Dokumentbemerkung_lesen");
			set
			{
				if (DokumentbermerkungenLesenId == value)
					return;
				SetValue("#DokumentBemerkung#Dokumentbemerkung_lesen", value);
				OnPropertyChanged(nameof(DokumentbermerkungenLesenId));
			}
		}
		public int? DokumentbermerkungenSchreibenId
		{
			get => GetValue<int?>("#DokumentBemerkung#Dokumentbemerkung_schreiben");
			set
			{
				if (DokumentbermerkungenSchreibenId == value)
					return;
				SetValue("#DokumentBemerkung#Dokumentbemerkung_schreiben", value);
				OnPropertyChanged(nameof(DokumentbermerkungenSchreibenId));
			}
		}
		#endregion

		#region Fields

		#endregion

		/// <summary>
		/// Stores an empty string in Passwort without raising PropertyChanged. The change stays in
		/// the wrapped DataRow.
		/// </summary>
		public void ResetPassword()
		{
			SetValue("Passwort", "");
		}

		public BenutzerItem(DataRow row) : base(row) { }
	}
}
