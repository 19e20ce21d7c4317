/*
 * Supplies the GEObüro parameter interface for the export from two sources: the parsed command
 * line (UdlFile path, user id and Auftrag id) and the appSettings section of a Configuration
 * object. Every settings-backed property calls TryGetValueFromSetting on each read, so nothing is
 * cached. A missing configuration, section or key yields null rather than an exception. The
 * command-line values pass through as given: UserID maps an absent user to -1, and
 * IsDefinedDbConnection depends on whether a UdlFile path was given. Callers must therefore treat
 * each string setting as optional.
 */
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.GEObüro.Contracts;
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport.Config
{
	public class Parameter : IGEObüroParameter
	{
		/// <summary>
		/// Source of UdlFilePath, UserId and AuftragId; it is dereferenced without a null check, so
		/// it must not be null when those properties are read.
		/// </summary>
		private readonly CommandLineParameter commandLineParameter;
		/// <summary>
		/// May be null: TryGetValueFromSetting checks it and returns null for every setting in that
		/// case.
		/// </summary>
		private readonly Configuration configuration;

		public string UdlFilePath => commandLineParameter.UdlFile;
		public int? UserId => commandLineParameter.UserId;
		public int? AuftragId => commandLineParameter.AuftragId;
		/// <summary>
		/// Each of these settings properties looks up the appSettings key equal to its own name.
		/// Renaming a property without renaming the key, or the reverse, makes it silently return
		/// null.
		/// </summary>
		public string GemarkungsschlüsselPräfix => TryGetValueFromSetting("GemarkungsschlüsselPräfix");
		public string ZusätzlichesMitarbeiterfeldZulassungsnummer => TryGetValueFromSetting("ZusätzlichesMitarbeiterfeldZulassungsnummer");
		public string StandardZulassungsnummer => TryGetValueFromSetting("StandardZulassungsnummer");
		public string FlurstuecksinfoNameBeauftragtesFlurstueck => TryGetValueFromSetting("FlurstuecksinfoNameBeauftragtesFlurstueck");
		public string FlurstuecksinfoNameNeuesFlurstueck => TryGetValueFromSetting("FlurstuecksinfoNameNeuesFlurstueck");
		public string SuchpfadInitialverzeichnis => TryGetValueFromSetting("SuchpfadInitialverzeichnis");
		public string AdresstypNameAntragssteller => TryGetValueFromSetting("AdresstypNameAntragssteller");
		public string AdresstypNameKostenträger => TryGetValueFromSetting("AdresstypNameKostenträger");
		public string AdresstypNameKatasteramt => TryGetValueFromSetting("AdresstypNameKatasteramt");
		public string AdresstypNameEigentümer => TryGetValueFromSetting("AdresstypNameEigentümer");
		public string DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen => TryGetValueFromSetting("DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen");
		public string ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt");
		public string ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf");
		public string ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt");
		public string ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung");
		public string ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt");
		public string ZusätzlicheAuftragsDatenAuftragsGebietWkt => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAuftragsGebietWkt");
		public string ZusätzlicheAuftragsDatenAuftragshinweis => TryGetValueFromSetting("ZusätzlicheAuftragsDatenAuftragshinweis");
		public string ZusätzlicheAuftragsDatenKatasterfehlerHinweis => TryGetValueFromSetting("ZusätzlicheAuftragsDatenKatasterfehlerHinweis");
		/// <summary>
		/// The Vorgangsarten and Auftragsarten settings come back as the raw configured text; any
		/// splitting into a list is left to the caller.
		/// </summary>
		public string VerwaltungsaktVerzichtAufRechtsbehelfVorgangsarten => TryGetValueFromSetting("VerwaltungsaktVerzichtAufRechtsbehelfVorgangsarten");
		public string VerwaltungsaktRechtsbehelfEingelegtVorgangsarten => TryGetValueFromSetting("VerwaltungsaktRechtsbehelfEingelegtVorgangsarten");
		public string VerwaltungsaktOffenlegungVorgangsarten => TryGetValueFromSetting("VerwaltungsaktOffenlegungVorgangsarten");
		public string VerwaltungsaktBestandskraftVorgang => TryGetValueFromSetting("VerwaltungsaktBestandskraftVorgang");
		public string VerwaltungsaktKeinVerwaltungsaktAuftragsarten => TryGetValueFromSetting("VerwaltungsaktKeinVerwaltungsaktAuftragsarten");

		/// <summary>
		/// Prefix and postfix come back separately and unjoined; a missing key gives null for that
		/// part alone.
		/// </summary>
		public string GeschäftsbuchnummerPräfix => TryGetValueFromSetting("GeschäftsbuchnummerPräfix");
		public string GeschäftsbuchnummerPostfix => TryGetValueFromSetting("GeschäftsbuchnummerPostfix");

		/// <summary>
		/// Returned as text, not bool; the caller decides how to interpret the configured value.
		/// </summary>
		public string AufteilungDerHauptleistungVerwenden => TryGetValueFromSetting("AufteilungDerHauptleistungVerwenden");

		public int TaskbarUserId => throw new NotImplementedException();

		public int TaskbarId => throw new NotImplementedException();

		public string TaskbarTabelle => throw new NotImplementedException();

		public Color ReadOnlyColor => throw new NotImplementedException();

		public string ThreadName => throw new NotImplementedException();

		public string ProductName => throw new NotImplementedException();

		public string Path => throw new NotImplementedException();

		public string ExecutablePath => throw new NotImplementedException();

		public string TempVerzeichnis => throw new NotImplementedException();

		public string AbrechnungsmoduleResultsPath => throw new NotImplementedException();

		public Version ProductVersion => throw new NotImplementedException();

		public string Revision => throw new NotImplementedException();

		public string Version => throw new NotImplementedException();

		public string VersionShort => throw new NotImplementedException();

		public string SupportUrl => throw new NotImplementedException();

		public string HelpFile => throw new NotImplementedException();

		public string AnalysePath => throw new NotImplementedException();

		public bool DesignTime { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool OnlyKonvert => throw new NotImplementedException();
		public bool Admin { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public CultureInfo Culture => throw new NotImplementedException();
		/// <summary>
		/// Alias of UdlFilePath, so both names always give the same command-line value.
		/// </summary>
		public string UdlFile => UdlFilePath;
		public string[] ModuleNichtLizensiert => throw new NotImplementedException();
		public StartModi StartModus => throw new NotImplementedException();
		public int MitarbeiterID { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int MitarbeiterFirma { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string AbteilungsMitarbeiter { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string MitarbeiterName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool UserVerified { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		/// <summary>
		/// Falls back to -1 when no user id was passed on the command line. For example, a missing
		/// id reads as -1, while 7 reads as 7.
		/// </summary>
		public int UserID { get => UserId.GetValueOrDefault(-1); set => throw new NotImplementedException(); }
		public bool IsSuperuser => throw new NotImplementedException();
		public string UserName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Password { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int ComputerID { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string GridFont { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string VersionLastRun { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		/// <summary>
		/// True as soon as a UdlFile path was given, without checking that the file exists or is
		/// readable.
		/// </summary>
		public bool IsDefinedDbConnection => UdlFilePath != null;
		public string ShortRevision => throw new NotImplementedException();
		public bool ForceLogin { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int UserIdLogin { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public event EventHandler UserIdChanged;

		/// <summary>
		/// Stores both sources as given. No settings are read here, so a bad configuration surfaces
		/// only when a property is read, and then as null.
		/// </summary>
		public Parameter(CommandLineParameter commandLineParameter, Configuration configuration)
		{
			this.commandLineParameter = commandLineParameter;
			this.configuration = configuration;
		}

		/// <summary>
		/// Returns the raw string for the key, or null when the configuration, its appSettings
		/// section, the settings collection or the key is absent; callers cannot tell these cases
		/// apart.
		/// </summary>
		private string TryGetValueFromSetting(string name)
		{
			if (configuration?.AppSettings?.Settings == null)
			{
				return null;
			}

			// Checked first because the collection's indexer yields null for an unknown key, and
			// reading .Value would then throw. LINQ Contains on AllKeys makes the match exact and
			// case-sensitive.
			if (!configuration.AppSettings.Settings.AllKeys.Contains(name))
			{
				return null;
			}

			return configuration.AppSettings.Settings[name].Value;
		}

		public string GetTempFileNameWithoutExtension() => throw new NotImplementedException();
	}
}
