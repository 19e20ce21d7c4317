/*
 * Loads the license file, turns its entries into flags on the nested module object, and answers
 * access-license and maintenance queries. The constructor moves or unpacks a package when bs.ist
 * is missing, checks the signature, reads the file and stores the normalised machine name. Init
 * validates the license, may prompt for an update, sets flags from the file, clears excluded ones,
 * counts access licenses, warns about modules expiring within 7 days and clears every flag when
 * the license is not active. Client lists come from the database and are matched against the
 * machine name, both upper-cased and trimmed.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.BsLizSig.IO;
using VELVORA.BsLizSig.Security;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Win32API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using static VELVORA.GEObüro.Data.Queries.Database;

namespace VELVORA.GEObüro.Lizenzen
{
	public class LizenzManager : ILizenzManager
	{
		private readonly IUserCommunicator userCommunicator;
		private readonly IServiceCreator<IDbConnector> dbConnector;
		/// <summary>
		/// Static and shared by every instance. Only IsOpenEnd reads it, together with BSTAGEX.
		/// </summary>
		public static bool IsTagelog;
		private const string lizenzDateiName = @"bs.ist";

		private const string lizenzPackageDateiName = @"bs.istx";
		private const string lizenzSigDateiName = @"bs.ist.sig";

		private const string bsgrund = @"BSGRUND";
		private const string bslizenz = @"BSLIZENZ";
		private const string MsgLizenzAktualisierenPerInternet = "Ihre Lizenzdatei ist veraltet und muss aktualisiert werden!\r\nVerfügt der Rechner über eine Internetverbindung, kann die Aktualisierung jetzt erfolgen.\r\nFalls keine Internetverbindung existiert, können Sie diesen Schritt auch zu einem späteren Zeitpunkt durchführen.\r\nAbhänging von der Internetverbindung kann dieser Schritt einige Sekunden dauern.\r\n\r\nSoll die Lizenzdatei jetzt via Internet aktualisiert werden?";
		private const string MsgLizenzDateiEinspielen = "Es konnte keine aktuelle Lizenzdatei gefunden werden.\r\nBitte fügen Sie die Lizenzdatei mittels Lizenzdialog hinzu.";

		/// <summary>
		/// Module names to force off. Init sets it, and reuses it when the license's ModuleChanged
		/// event calls Init again.
		/// </summary>
		private IEnumerable<string> moduleOhneLiz;
		private IGEObüroParameter parameter;

		public event CancelEventHandler NoValidLizenzFound;

		public DateTime WartungBis { get; private set; }

		public static LizenzManager CurrentLizenzManager => GEObüroMain.LizenzManager;

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so this reads !BSABO &amp;&amp; (BSLIZX || (BSTAGEX
		/// &amp;&amp; IsTagelog)).
		/// </summary>
		public bool IsOpenEnd => !IsBenutzerLizenz 
			&& (Module.BSLIZX || Module.BSTAGEX && IsTagelog);

		public bool IsActive => Module.BSGRUND && !IsOpenEnd && !Module.BSTAGEX;

		public bool IsBenutzerLizenz => Module.BSABO;

		public IModulInfo ModulInfo => Module;

		public string LizenzDateiDirectory => DataDirectory.GetDataPath();

		public string LizenzDateiPfad => Path.Combine(LizenzDateiDirectory, lizenzDateiName);

		private string LizenzSigDateiPfad => Path.Combine(LizenzDateiDirectory, lizenzSigDateiName);

		public string LizenzPackageDateiPfad => Path.Combine(LizenzDateiDirectory, lizenzPackageDateiName);

		public Lizenz Lizenz { get; }

		public string[] Computers => Lizenz.ListComputers();
		public bool BSSINGLE => Module?.BSSINGLE ?? false;

		public string BueroKurzname => Lizenz?.BueroKurzname;
		public string Pwd => Lizenz?.Password;
		public string BueroName => Lizenz?.BueroName;

        public string ComputerId => Lizenz?.ComputerId;

        // The static constructor called FodyCosturaLoader.Init(), a loader that Costura
        // weaves into the assembly for embedded references. This build does not embed
        // references (no Costura weaver), so there is nothing to initialise.

        public LizenzManager(IUserCommunicator userCommunicator, IServiceCreator<IDbConnector> dbConnector, IGEObüroParameter parameter = null)
		{
			this.dbConnector = dbConnector;
			this.userCommunicator = userCommunicator;

			Lizenz = new Lizenz();
			Lizenz.DownloadUrl = "https://lizenz.example:8000";
			// Any non-zero error code reported while the file is read becomes an
			// ApplicationException for whoever triggered the read.
			Lizenz.OnEvent += args =>
			{
				if (args.ErrorCode != 0) throw new ApplicationException($"Fehler '{args.ErrorCode}' beim Lesen der Lizenzdatei.");
			};

			this.parameter = parameter;

			try
			{
				// Package handling runs only when bs.ist is missing. A package whose first line
				// starts with LICENSE is already a plain license file and is just renamed; any
				// other package is unpacked.
				if (!ExistLizenzFile() && File.Exists(LizenzPackageDateiPfad))
				{
					if (IsIstFile(LizenzPackageDateiPfad))
					{
						File.Move(LizenzPackageDateiPfad, LizenzDateiPfad);
					}
					else
					{
						DecompressLicensePackage();
					}
				}
				// Runs even when no package was processed. Any failure in this block is rethrown
				// as an ApplicationException with the same message.
				VerifyLicenseFile(LizenzDateiPfad);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message, ex);
			}

			// Both branches read the file. Only with registration active does a later module
			// change rerun Init, with the last exclusion list and without the module check.
			if (ActiveLizenzRegistrierung)
			{
				ReadLizenzFile();
				Lizenz.ModuleChanged += (_, __) => Init(moduleOhneLiz, false);
			}
			else
			{
				ReadLizenzFile();
			}

			var systemInfo = new SystemInfo();
			var clientName = systemInfo.GetClientName();
			// Formatted the same way as the names read from the database, so RemoveCurrentClient
			// finds this machine in the client list.
			currentClientName = FormatClientName(clientName);
		}

		private void ReadLizenzFile()
		{
			Lizenz.Init(LizenzDateiPfad, null, null);
		}

		/// <summary>
		/// Access licenses are CountBsLizenz plus one for this machine, so CountBsLizenz 3 gives 4.
		/// While CountBsLizenz is still 0 the result is 1.
		/// </summary>
		public int AnzahlZugriffsLizenzen => (ModulInfo?.CountBsLizenz ?? -1) + 1; // Immer die eigene Zugriffslizenz im Anzeigemodus

		#region ZugriffsLizenzen

		public List<string> GetClients()
		{
			List<string> clients = ReadClientListFromDb();
			Sort(clients);
			MakeClientNamesUnique(clients);
			return clients;
		}

		/// <summary>
		/// The current machine is dropped, then put back at index 0 only while a license is free.
		/// With 4 access licenses and 3 other clients it goes first; with 4 other clients it is
		/// left out.
		/// </summary>
		public List<string> GetClientsWithZugriffslizenz()
		{
			List<string> clients = GetClients();
			RemoveCurrentClient(clients);

			if (ExistFreieZugriffslizenzen(clients))
			{
                InsertCurrentClientOnTopOf(clients);
			}

			return clients;
		}
		private string currentClientName;

        private void InsertCurrentClientOnTopOf(List<string> list)
		{
            list.Insert(0, currentClientName);
        }

		private bool ExistFreieZugriffslizenzen(List<string> clientsWithoutCurrentClient)
		{
			return AnzahlZugriffsLizenzen > clientsWithoutCurrentClient.Count;
		}

		/// <summary>
		/// List.Remove drops only the first exact match, so suffixed duplicates such as NAME(1)
		/// stay.
		/// </summary>
		private void RemoveCurrentClient(List<string> list)
		{
            list.Remove(currentClientName);
        }

		/// <summary>
		/// Needs a sorted list so equal names sit together. The first of a run keeps its name and
		/// later ones get their distance from it, so A, A, A, B becomes A, A(1), A(2), B.
		/// </summary>
		private void MakeClientNamesUnique(List<string> list)
		{
			string lastName = null;
			int lastIndex = 0;
			for (int i = 0; i < list.Count; i++)
			{
				var item = list[i];
				if (lastName != null && lastName == item)
				{
					var number = i - lastIndex;
					list[i] = item + $"({number})";
				}
				else
				{
					lastName = item;
					lastIndex = i;
				}
			}
		}

		private void Sort(List<string> list)
		{
			list.Sort();
		}

		private List<string> ReadClientListFromDb()
		{
			List<string> list = new List<string>();
			string qry = "/* LizenzManager->ReadClientListFromDb */\r\n" + VELVORA.GEObüro.Data.Queries.Database.SelectComputerList;

			using (OleDbCommand cd1 = dbConnector.Create().CreateCommand(qry))
			using (OleDbDataReader rdr = cd1.ExecuteReader())
			{
				while (rdr.Read())
				{
					// The name is taken from the second column of the query result and normalised
					// like currentClientName.
					string clientName = rdr.GetString(1);
					string clientNameFormatted = FormatClientName(clientName);
					list.Add(clientNameFormatted);
				}
				return list;
			}
		}

		private string FormatClientName(string clientName)
        {
            return clientName.ToUpper().Trim();
        }

		#endregion

		public bool ExistLizenzFile()
		{
			return File.Exists(LizenzDateiPfad);
		}

		public event EventHandler LizenzChanged;

		/// <summary>
		/// Guards Init against reentry, for example through the ModuleChanged handler. It is reset
		/// in a finally block.
		/// </summary>
		bool initActive;

		/// <summary>
		/// Throws only when a signature file exists, bs.ist does not start with LICENSE and the
		/// signature check on path fails. Without a .sig file nothing is checked.
		/// </summary>
		private void VerifyLicenseFile(string path)
		{
			// Set before any BsIstxFile work, as DecompressLicensePackage also does.
			KeyManager.XmlNamespace = "VELVORA.GEObüro.BsLizSig";

			var isIstLicenseFile = IsIstFile(LizenzDateiPfad);
			var sigExist = File.Exists(LizenzSigDateiPfad);
			var vaildSignature = sigExist && new BsIstxFile(path).VerifySignatureFile();
			if (sigExist && !isIstLicenseFile && !vaildSignature)
			{
				throw new Exception(ML.ml.ml_string(5039, "Die Lizenzdatei ist ungültig."));
			}
		}

		private void DecompressLicensePackage()
		{
			var licenseFile = new BsIstxFile(LizenzDateiPfad);
			KeyManager.XmlNamespace = "VELVORA.GEObüro.BsLizSig";
			licenseFile.Decompress();
		}

		public void DeleteLicenseFiles()
		{
			File.Delete(LizenzDateiPfad);
			File.Delete(LizenzPackageDateiPfad);
			File.Delete(LizenzSigDateiPfad);
		}

		/// <summary>
		/// Prüft die Wartung
		/// </summary>
		public void VerifyWartung()
		{
			if (WartungBis < DateTime.Today)
				throw new Exception(string.Format(ML.ml.ml_string(4888, "Ihre Wartung ist am {0} abgelaufen!"), WartungBis.ToShortDateString()));

		}

		/// <summary>
		/// Asks first and opens the license dialog on yes. Declining an internet update just
		/// returns, but declining to import a file throws OperationCanceledException.
		/// </summary>
		private void AktualisiereLizenz(bool useInternet, bool allowUpdate)
		{
			var msg = useInternet ? MsgLizenzAktualisierenPerInternet : MsgLizenzDateiEinspielen;
			if (userCommunicator.Question("Lizenzprüfung", msg))
			{
				Windows.Forms.AboutForm.ShowLizenz(dbConnector.Create(), null, useInternet, allowUpdate);
			}
			else
			{
				if (!useInternet) throw new OperationCanceledException("Keine Lizenzdatei eingelesen.");
			}
		}


		/// <summary>
		/// Verarbeitet die einzuspielenden Module
		/// </summary>
		public void Init(IEnumerable<string> moduleOhneLiz = null, bool moduleCheck = true)
		{
			// With registration switched off, only the flags from the file are set, with no
			// validation, exclusions, counts or events.
			if (!ActiveLizenzRegistrierung)
			{
				ZuweisenModule(out _, out _);
				return;
			}

			if (initActive) return;
			initActive = true;

			// An explicit list wins. Otherwise the parameter's list is used, and with neither it
			// stays null, so no module is forced off.
			if (parameter != null && moduleOhneLiz == null)
			{
				moduleOhneLiz = parameter.ModuleNichtLizensiert;
			}

			this.moduleOhneLiz = moduleOhneLiz;

			try
			{
				var lizenzValidator = new LizenzValidatorFactory(this).Create();
				lizenzValidator.Validate();

				// The update prompt appears at most once per instance, even if Init runs again.
				if (lizenzValidator.LizenzAktualisieren && !oldLicenceMsgWasShown)
				{
					oldLicenceMsgWasShown = true;
					AktualisiereLizenz(
						useInternet: lizenzValidator.InternetCompatible,
						allowUpdate: true);
				}

				// Order matters. Flags are first set from the file, then exclusions clear some,
				// then CheckModule fills the counts and WartungBis, and a failed validation
				// finally clears them all.
				ZuweisenModule(out var fields, out var props);

				KorrigiereLizenzen(this.moduleOhneLiz, fields, props);

				if (moduleCheck) CheckModule();


				// NoValidLizenzFound is raised with Cancel already true, and its return value is
				// not used here.
				if (!lizenzValidator.LizenzAktiv)
				{
					DeaktiviereModule();
					OnNoValidLizenzFound(keineLizenz: true);
				}
			}
			finally
			{
				initActive = false;
			}

			// Raised only after a run that neither threw nor was skipped as reentrant.
			LizenzChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sets every public bool field and property to false, including BSMAP, BSKML and BSMULTIN,
		/// which start out true. Property setters run, so BSKOAMT just stores false.
		/// </summary>
		private void DeaktiviereModule()
		{
			foreach (FieldInfo field in Module.GetType().GetFields())
			{
				if (field.FieldType == typeof(bool))
				{
					field.SetValue(Module, false);
				}
			}

			foreach (PropertyInfo prop in Module.GetType().GetProperties())
			{
				if (prop.PropertyType == typeof(bool))
				{
					prop.SetValue(Module, false, null);
				}
			}
		}

		private void KorrigiereLizenzen(IEnumerable<string> moduleOhneLiz, FieldInfo[] fields, PropertyInfo[] props)
		{
			// BSSTAT always implies BSSTATLT, even when nothing is excluded.
			if (Module.BSSTAT)
			{
				Module.BSSTATLT = true;
			}

			if (moduleOhneLiz == null || moduleOhneLiz.Count() == 0) return;

			foreach (FieldInfo field in fields)
			{
				// Underscores are removed and the comparison ignores case, so the entry bsfibu
				// matches the field BS_FIBU.
				var moduleName = field.Name.Replace("_", "");
				if (moduleOhneLiz.Contains(moduleName, StringComparer.CurrentCultureIgnoreCase))
				{
					field.SetValue(Module, false);
				}
			}

			foreach (PropertyInfo prop in props)
			{
				var moduleName = prop.Name.Replace("_", "");
				if (moduleOhneLiz.Contains(moduleName, StringComparer.CurrentCultureIgnoreCase))
				{
					prop.SetValue(Module, false, null);
				}
			}
		}

		private bool oldLicenceMsgWasShown;

		KostenordnungsLizenzen[] userDefinedKoLizenzen;

		public KostenordnungsLizenzen[] UserDefinedKoLizenzen
		{
			get => userDefinedKoLizenzen;
			set
			{
				// Skips the update when the new array has the same length and every item is
				// already present, in any order. A null on either side always reapplies.
				if (EqualsKostenordnungsLizenzen(value))
					return;

				userDefinedKoLizenzen = value;
				SetUserDefinedKostenordnungsLizenzen();
			}
		}

		private bool EqualsKostenordnungsLizenzen(KostenordnungsLizenzen[] value)
		{
			return value != null
				&& userDefinedKoLizenzen != null
				&& value.Length == userDefinedKoLizenzen.Length
				&& value.All(x => userDefinedKoLizenzen.Contains(x));
		}

		private void SetUserDefinedKostenordnungsLizenzen()
		{
			// Only a BSABO license takes these flags from the user's choice; otherwise the values
			// set from the file stay.
			if (!IsBenutzerLizenz) return;

			// A null choice is treated as empty, which clears every flag below.
			var ko = UserDefinedKoLizenzen == null 
				? new List<KostenordnungsLizenzen>()
				: UserDefinedKoLizenzen.ToList();

			Module.BSBE = ko.Contains(KostenordnungsLizenzen.BSBE);
			Module.BSBR = ko.Contains(KostenordnungsLizenzen.BSBR);
			Module.BSBW = ko.Contains(KostenordnungsLizenzen.BSBW);
			Module.BSHB = ko.Contains(KostenordnungsLizenzen.BSHB);
			Module.BSHE = ko.Contains(KostenordnungsLizenzen.BSHE);
			Module.BSMV = ko.Contains(KostenordnungsLizenzen.BSMV);
			Module.BSNS = ko.Contains(KostenordnungsLizenzen.BSNS);
			Module.BSNW = ko.Contains(KostenordnungsLizenzen.BSNW);
			Module.BSRP = ko.Contains(KostenordnungsLizenzen.BSRP);
			Module.BSSA = ko.Contains(KostenordnungsLizenzen.BSSA);
			Module.BSSH = ko.Contains(KostenordnungsLizenzen.BSSH);
			Module.BSSN = ko.Contains(KostenordnungsLizenzen.BSSN);
			Module.BSST = ko.Contains(KostenordnungsLizenzen.BSST);
			Module.BSTH = ko.Contains(KostenordnungsLizenzen.BSTH);
			Module.BSLV = ko.Contains(KostenordnungsLizenzen.BSLV);
			Module.BSHO = ko.Contains(KostenordnungsLizenzen.BSHO);
			Module.BSGH = ko.Contains(KostenordnungsLizenzen.BSGH);
			Module.BSRG = ko.Contains(KostenordnungsLizenzen.BSRG);

			// The BSHO sub-flags all follow BSHO, so they are all on or all off together.
			Module.BSHO01 = Module.BSHO;
			Module.BSHO02 = Module.BSHO;
			Module.BSHO04 = Module.BSHO;
			Module.BSHO05 = Module.BSHO;
			Module.BSHO06 = Module.BSHO;
			Module.BSHO07 = Module.BSHO;
			Module.BSHO08 = Module.BSHO;
			Module.BSHO09 = Module.BSHO;
			Module.BSHO10 = Module.BSHO;
			Module.BSHO11 = Module.BSHO;
			Module.BSHO12 = Module.BSHO;
			Module.BSHO13 = Module.BSHO;
			Module.BSHOKP = Module.BSHO;
		}

		/// <summary>
		/// Only switches flags on, never off. The arrays are handed back so KorrigiereLizenzen can
		/// reuse them.
		/// </summary>
		private void ZuweisenModule(out FieldInfo[] fields, out PropertyInfo[] props)
		{
			fields = Module.GetType().GetFields();
			foreach (FieldInfo field in fields)
			{
				var modulName = field.Name.Replace("_", "");
				if (Lizenz.Module.TryGetValue(modulName, out var moduleList))
				{
					// BSGRUND counts as licensed whenever its key is present; other fields need a
					// valid first entry in their list. Properties follow the validity rule with no
					// BSGRUND exception.
					if (modulName == bsgrund || moduleList[0].IsValid())
					{
						field.SetValue(Module, true);
					}
				}
			}

			props = Module.GetType().GetProperties();
			foreach (PropertyInfo prop in props)
			{
				var modulName = prop.Name.Replace("_", "");
				if (Lizenz.Module.TryGetValue(modulName, out var moduleList) && moduleList[0].IsValid())
				{
					prop.SetValue(Module, true, null);
				}
			}

			// BSHO becomes true when any listed sub-module has a valid first entry, and false
			// otherwise, even if the loops above set it.
			Module.BSHO = new[] { "BSHOKP", "BSHO01", "BSHO02", "BSHO04", "BSHO05", "BSHO06", "BSHO07", "BSHO08", "BSHO09", "BSHO10", "BSHO11", "BSHO12", "BSHO13" }
				.FirstOrDefault(modulName => Lizenz.Module.TryGetValue(modulName, out var moduleList) && moduleList[0].IsValid()) != null;

			// Runs last, so a BSABO user's choice overrides what the file said for these flags.
			SetUserDefinedKostenordnungsLizenzen();
		}

		/// <summary>
		/// Prüft die Zugriffslizenzen
		/// </summary>
		private void CheckZugriffsLizenz(Modul modul, int anzahl)
		{
			// The list length is the count. BSMULTIN stores it plus one, while BSLIZENZ and
			// BSMOBILE store it as is, so two BSLIZENZ entries give CountBsLizenz 2 and 3 access
			// licenses.
			switch (modul.Name)
			{
				case bsgrund:
					VerifyBsGrund(modul);
					return;
				case "BSMULTIN":
					Module.CountBsMulti = anzahl + 1;
					return;
				case bslizenz:
					Module.CountBsLizenz = anzahl;
					return;
				case "BSMOBILE":
					Module.CountBsMobile = anzahl;
					return;
			}
		}

		private void VerifyBsGrund(Modul modul)
		{
			try
			{
				var file = Assembly.GetExecutingAssembly().Location;
				// Compares the module's maintenance end with the last-write date of the running
				// assembly, and fails when that date is later.
				this.VerifyWartungsendeForFile(file, modul.WartungBis);
			}
			catch (Exception ex)
			{
				userCommunicator.Error("Lizenzfehler", ex.Message);
				Windows.Forms.AboutForm.ShowLizenz(dbConnector.Create(), null, false, true);
				// After the error and the license dialog are shown, the caller still gets an
				// exception, so Init stops here.
				throw new ApplicationException("Bitte starten Sie GEObüro erneut, um die Lizenz einzuspielen.");
			}
		}

		/// <summary>
		/// Prüft auf die Gültigkeit der Lizenz
		/// </summary>		
		private void CheckModule()
		{
			string boxString = "";
			// Reset to 1 so it stays 1 when the file has no BSMULTIN entry.
			Module.CountBsMulti = 1;
			foreach (List<Modul> modulList in Lizenz.Module.Values)
			{
				Modul modul = modulList[0];

				// WartungBis comes from the unlimited modules; with several of them, the last one
				// visited wins.
				if (modul.IsUnbegrenztZugelassen)
				{
					WartungBis = modul.WartungBis;
				}

				// Anzahl an zur Nutzung zugelassenen Modulen
				var anzahl = modulList.Count;

				CheckZugriffsLizenz(modul, anzahl);

				// A module is listed when its license has not expired yet and 0 to 6 allowed days
				// remain. BSSQLRECH is never listed.
				if (modul.Name != "BSSQLRECH"
						&& modul.LizenzBis >= DateTime.Today
						&& modul.TageZugelassen < 7
						&& modul.TageZugelassen >= 0)
				{
					boxString += string.Format("{0}\n", modul.Name);
				}
			}

			if (!string.IsNullOrEmpty(boxString))
			{
				userCommunicator.Warning(ML.ml.ml_string(1695, "Lizenz"),
					string.Format(ML.ml.ml_string(5038, "Die Lizenzen der folgenden Module laufen in weniger als 7 Tagen aus!\n\n{0}"), boxString));
			}
		}

		public DateTime? GetWartungsEnde()
		{
			return GetBsGrundModul()?.WartungBis;
		}

		private Modul GetBsGrundModul()
		{
			// Reads the global manager, not this instance, and returns null when that manager or
			// its modules are missing.
			if (GEObüroMain.LizenzManager?.Lizenz?.Module == null) return null;

			Modul modul = null;
			// Stops at BSGRUND. If no entry has that name, the last module visited is returned.
			foreach (List<Modul> modulList in GEObüroMain.LizenzManager.Lizenz.Module.Values)
			{
				modul = modulList[0];
				if (modul.Name == bsgrund) break;
			}

			return modul;
		}

		public void Exit()
		{
			Lizenz.Exit();
		}

		public string LizenzFileName()
		{
			return lizenzDateiName;
		}

		/// <summary>
		/// Any read error, such as a missing file, yields false, and so does an empty file.
		/// </summary>
		public bool IsIstFile(string filePath)
		{
			try
			{
				var line = File.ReadLines(filePath).FirstOrDefault() ?? string.Empty;
				return line.StartsWith("LICENSE");
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Looks only at public fields, by exact name, so properties such as BSTAGE give null just
		/// like an unknown name.
		/// </summary>
		public bool? HasLizenzFor(string lizenzName)
		{
			var field = Module.GetType().GetField(lizenzName);
			return (field is not null) ? (bool?)field.GetValue(Module) : null;
		}

		protected virtual bool OnNoValidLizenzFound(bool keineLizenz = false)
		{
			// Cancel starts as keineLizenz, and handlers may change it before it is returned.
			var arg = new CancelEventArgs() { Cancel = keineLizenz };
			NoValidLizenzFound?.Invoke(this, arg);
			return arg.Cancel;
		}

		/// <summary>
		/// Static, so switching it affects every instance and every later Init.
		/// </summary>
		public static bool ActiveLizenzRegistrierung = true;

		// ReSharper disable once InconsistentNaming
		public GBModule Module = new GBModule();

		/// <summary>
		/// Holds one flag per module. Reflection elsewhere treats every public bool field and
		/// property as a module flag named after the member.
		/// </summary>
		public class GBModule : IModulInfo
		{
			public GBModule()
			{
				BSMAP = true;
				BSKML = true;
			}

			private bool bsTage;
			public bool BSTAGE
			{
				get
				{
					// While gbform exists, the flag also requires that either Eigene_Tagebücher is
					// false in meineRechte or MitarbeiterID is above 0.
					var b = bsTage;
					if (GEObüroMain.gbform != null)
						b &= !GEObüroMain.meineRechte.Eigene_Tagebücher || GEObüroMain.MitarbeiterID > 0;

					return b;
				}
				set => bsTage = value;
			}

			private bool bskoamt;
			public bool BSKOAMT
			{
				get
				{
					// A false value falls back to the Amt setting, and once it is true it stays
					// cached.
					if (!bskoamt)
						bskoamt = GEObüroMain.GBEinstellungen.Amt;

					return bskoamt;
				}
				set
				{
					bskoamt = value;

					// Switching the flag on while Amt is off activates and saves that setting,
					// including when reflection sets the flag in ZuweisenModule.
					if (bskoamt && !GEObüroMain.GBEinstellungen.Amt)
					{
						GEObüroMain.GBEinstellungen.ActivateAmtsleistung();
						GEObüroMain.GBEinstellungen.Save();
					}
				}
			}

			public int CountBsMobile { get; set; }

			public int CountBsMulti { get; set; }

			public int CountBsLizenz { get; set; }

			private bool bssqlrech;
			public bool BSSQLRECH
			{
				get
				{
					// True when its own flag or any of the listed flags is set, so clearing it
					// alone can leave it true.
					return bssqlrech
						|| BSST || BSNW || BSBW || BSNS || BSLV || BSSQLLV
						|| BSHO || BSBE || BSSN || BSHE || BSRG || BSBR
						|| BSTH || BSRP || BSBE || BSHB || BSSH || BSRG || BSMV;
				}
				set => bssqlrech = value;
			}
															// wenn true -- einplatzversion
			public bool BSSINGLE { get; set; }
			/// <summary>
			/// Starts true, and since ZuweisenModule only sets flags, it stays true unless it is
			/// excluded or deactivated.
			/// </summary>
			public bool BSMULTIN = true;

            public bool BSABO;
            public bool BSGRUND;                 // In der Lizenz
            public bool BSLIZX;                     // In der Lizenz
            public bool BSDOKU;                  // In der Lizenz
            public bool BSCODIA;                // In der Lizenz
            public bool BSARCH;                    // In der Lizenz
            public bool BSTAGEX;                   // In der Lizenz
            public bool BSSTAT;                   // In der Lizenz
            public bool BSSTATLT;                   // In der Lizenz
            public bool BSTERMIN;                    // In der Lizenz
            public bool BSPLAN;                       // In der Lizenz
            public bool BSAKTE;                      // In der Lizenz
            public bool BSMAP;
            public bool BSREISE;                     // In der Lizenz
            public bool BSSQLLV;                     // In der Lizenz
            public bool BSOUT;                        // In der Lizenz
            public bool BSALB;                         // In der Lizenz
            public bool BSNAS;                        // In der Lizenz
            public bool BSAMT;                        // In der Lizenz
            public bool BS_FIBU;                       // In der Lizenz
            public bool BS_FIBUXL;                     // In der Lizenz
            public bool BS_LOHN;                      // In der Lizenz
            public bool BS_STECH;                     // In der Lizenz
            public bool BSZEIT;                       // In der Lizenz
            public bool BSKML;
            public bool BSAKDF;                    // In der Lizenz
            public bool BSSAPHIZ;                  // In der Lizenz
            public bool BSBENDA;
            public bool BSCIP;
            public bool BSINFOMA;
            public bool BSNKD_F;
            public bool BSSAP;                     // In der Lizenz
            public bool BSSAPBS;                   // In der Lizenz
            public bool BSSAPMI;                   // In der Lizenz
            public bool BSHUEL;                    // In der Lizenz
            public bool BSKIRP;                    // In der Lizenz
            public bool BSHH;                      // In der Lizenz
            public bool BSHHD;
            public bool BSXF;                      // In der Lizenz
            public bool BSBE;                      // In der Lizenz
            public bool BSBR;                      // In der Lizenz
            public bool BSBW;                      // In der Lizenz
            public bool BSHB;                      // In der Lizenz
            public bool BSHE;                      // In der Lizenz
            public bool BSMV;                      // In der Lizenz
            public bool BSNS;                      // In der Lizenz
            public bool BSNW;                      // In der Lizenz
            public bool BSRP;                      // In der Lizenz
            public bool BSSA;                      // In der Lizenz
            public bool BSSH;                      // In der Lizenz
            public bool BSSN;                      // In der Lizenz
            public bool BSST;                      // In der Lizenz
            public bool BSTH;                      // In der Lizenz
            public bool BSLV;                      // In der Lizenz
            public bool BSHO;
            public bool BSHOKP;
            public bool BSHO01;
            public bool BSHO02;
            public bool BSHO04;
            public bool BSHO05;
            public bool BSHO06;
            public bool BSHO07;
            public bool BSHO08;
            public bool BSHO09;
            public bool BSHO10;
            public bool BSHO11;
            public bool BSHO12;
            public bool BSHO13;
            public bool BSGM;                      // In der Lizenz
            public bool BSGH;                     // In der Lizenz
            public bool BSAG;                      // In der Lizenz
            public bool BSRG;                      // In der Lizenz
            public bool KOMASTER;                  // In der Lizenz
            public bool VERSION;                   // In der Lizenz
            public bool BSMMC;                     // In der Lizenz
            public bool BSMOBILE;                  // In der Lizenz
            public bool BSPORTBW;                  // In der Lizenz
        }
	}
}
