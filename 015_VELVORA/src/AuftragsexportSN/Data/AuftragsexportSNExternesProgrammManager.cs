/*
 * Registers this executable as the external program "AuftragsexportSN", either in the database or
 * in the registry. It hands the display name, the running executable path and a fixed argument
 * template to GEObüroExterneProgrammeManager. Each public method is one delegating call.
 */
using VELVORA.AuftragsexportSN;
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System.Windows.Forms;

namespace VELVORA.AuftragsexportSN.Data
{
	public class AuftragsexportSNExternesProgrammManager : IAuftragsexportSNExternesProgrammManager, IAuftragsexportSNExternesProgrammService
	{
		public const string DisplayName = "AuftragsexportSN";
		/// <summary>
		/// Each placeholder is wrapped in double quotes, so a substituted value containing spaces
		/// stays one argument.
		/// </summary>
		public const string CommandParameter = "\"$udl\" \"$userid\" \"$i\"";
		private GEObüroExterneProgrammeManager externeProgrammeManager;
		
		public AuftragsexportSNExternesProgrammManager(GEObüroExterneProgrammeManager externeProgrammeManager)
		{
			this.externeProgrammeManager = externeProgrammeManager;
		}

		/// <summary>
		/// The lookup uses the display name alone, so a true result says nothing about the stored
		/// path or arguments.
		/// </summary>
		public bool ExistAuftragsexportSNEintragInDatabase()
		{
			return externeProgrammeManager.ExistExternesProgrammInDatabase(DisplayName);
		}

		public void AddAuftragsexportSNItemToExterneProgrammeInDatabase()
		{
			externeProgrammeManager.AddExternesProgrammInDatabase(DisplayName, GetPathToExe(), CommandParameter);
		}

		public static string GetPathToExe()
		{
			// Application.ExecutablePath gives the path of the running executable, so registration
			// points at whichever copy is running.
			return Application.ExecutablePath;
		}

		public void AddAuftragsexportSNItemToExterneProgrammeInRegistry()
		{
			externeProgrammeManager.AddExternesProgrammInRegistry(DisplayName, GetPathToExe(), CommandParameter);
		}

		/// <summary>
		/// GEObüro 2026 and later read numbered entries, GEObüro 2025 a single one.
		/// </summary>
		public void AddAuftragsexportSNItemToExterneProgrammeInRegistry2026()
		{
			externeProgrammeManager.AddExternesProgrammInRegistry2026(DisplayName, GetPathToExe(), CommandParameter);
		}

		public void AddAuftragsexportSNItemToExterneProgrammeInRegistry2025()
		{
			externeProgrammeManager.AddExternesProgrammInRegistry2025(DisplayName, GetPathToExe(), CommandParameter);
		}
	}
}
