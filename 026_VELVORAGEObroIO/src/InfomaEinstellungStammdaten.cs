using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO
{
	/// <summary>
	/// The TypeConverter makes the settings expandable in a property grid, where ToString shows
	/// their state.
	/// </summary>
	[Serializable, TypeConverter(typeof(ExtendedPropertyConverter))]
	public class InfomaEinstellungStammdaten : IInfomaEinstellungStammdaten
	{
		/// <summary>
		/// These field initializers must match the DefaultValue attributes, so the property grid
		/// can tell changed values from default ones.
		/// </summary>
		private bool adressNummerAusgeben = false;
		private bool titelAusgeben = true;
		private bool vorUndNachNameTrennen = true;
		private string dkbuchungsgruppe = "DEBITOR";
		private string geschäftsbuchungsgruppe = "NATIONAL";

		#region IInfomaEinstellungStammdaten Member

		/// <summary>
		/// Hier kann der Kunde sagen, ob er sie haben will oder nicht
		/// </summary>
		[LocalizedDisplayName("Adressnummer ausgeben", 1327)]
		[LocalizedDescription("Gibt an, ob im Feld 46 (Adressnummer) des Stammdatensatzes die Adressnummer ausgegeben werden soll oder nicht.", 1328)]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(false)]
		public bool AdressNummerAusgeben
		{
			get { return adressNummerAusgeben; }
			set { this.adressNummerAusgeben = value; }
		}

		/// <summary>
		/// Gibt an, ob es aktiv sein soll oder nicht
		/// </summary>
		[LocalizedDisplayName("Aktiv", 1325)]
		[LocalizedDescription("Gibt an, ob je Rechnung eine Stammdatenübergabe erfolgen soll", 1326)]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(false)]
		public bool Aktiv
		{
			// The auto-property starts as false, matching DefaultValue(false), so a new instance
			// is inactive.
			get;
			set;
		}

		/// <summary>
		/// Hier kann der Kunde sagen, ob er sie haben will oder nicht
		/// </summary>
		[LocalizedDisplayName("Titel ausgeben", 1327)]
		[LocalizedDescription("Gibt an, ob im Feld 45(Name 3) der Titel der Kostenträgers ausgegeben werden soll oder nicht.", 1328)]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(true)]
		public bool TitelAusgeben
		{
			get { return titelAusgeben; }
			set { this.titelAusgeben = value; }
		}

		/// <summary>
		/// Hier kann der Kunde wählen ob der Vor- un Nachname getrennt werden soll oder durch Leerzeichen getrennt in das Feld 6 gesetzt werden soll
		/// </summary>
		[LocalizedDisplayName("Vor- und Nachname trennen", 1329)]
		[LocalizedDescription("Gibt an, ob der Vor- und Nachname in den Feldern 7 und 6 ausgegeben werden sollen. Ansonsten wird beides durch Leerzeichen getrennt in Feld 6 übergeben.", 1330)]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(true)]
		public bool VorUndNachnameTrennen
		{
			get { return vorUndNachNameTrennen; }
			set { vorUndNachNameTrennen = value; }
		}

		/// <summary>
		/// Verarbeitung die Debitor-Kreditorbuchungsgruppe
		/// </summary>
		[LocalizedDisplayName("Debitor-,Kreditorbuchungsgruppe", 1331)]
		[LocalizedDescription("Steuert die Ausgabe der Debitor- bzw. Kreditorbuchungsgruppe (max. 10 Zeichen)", 1332)]
		[DefaultValue("DEBITOR")]
		public string DKBuchungsgruppe
		{
			// The description limits the value to 10 characters, but the setter does not enforce
			// it.
			get { return dkbuchungsgruppe; }
			set { this.dkbuchungsgruppe = value; }
		}

		/// <summary>
		/// Steuert die Geschäftsbuchungsgruppe (Feld 20) im Stammdatensatz
		/// </summary>
		[LocalizedDisplayName("Geschäftsbuchungsgruppe", 1333)]
		[LocalizedDescription("Steuert die Ausgabe der Geschäftsbuchungsgruppe (Feld 20) im Stammdatensatz(max. 10 Zeichen)", 1334)]
		[DefaultValue("NATIONAL")]
		public string GeschäftsBuchungsgruppe
		{
			get { return geschäftsbuchungsgruppe; }
			set { this.geschäftsbuchungsgruppe = value; }
		}

		[LocalizedDisplayName("Anredecode ausgeben", 1335)]
		[LocalizedDescription("Gibt an ob der Anredecode im Feld 44 des Stammdatensatzes übergeben werden soll.", 1336)]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(false)]
		public bool AnredecodeAusgeben
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the other properties, this one uses fixed, non-localized display text.
		/// </summary>
		[DisplayName("Feld 5 - Externe Kontonummer")]
		[Description("Gibt an, ob in Feld 5 des Stammdatensatzes die Externe Belegnummer ausgegeben werden soll.")]
		[DefaultValue(InfomaStammdatenFeld5.Nichtausgeben)]
		public InfomaStammdatenFeld5 Feld5ExterneKontonummer
		{
			get;
			set;
		}

		#endregion IInfomaEinstellungStammdaten Member

		#region Override-Methode(n)

		/// <summary>
		/// Shown as the collapsed value of this object in the property grid.
		/// </summary>
		public override string ToString()
		{
			if (!Aktiv) return "Inaktiv";
			return "Aktiv";
		}

		#endregion Override-Methode(n)
	}
}
