/*
 * Checks once per process whether the maintenance period covers the executing assembly, and caches
 * the result in a static nullable flag. On the first read, IsSupportActive asks the license
 * manager for the maintenance end and checks the assembly file against it. Any exception is shown
 * to the user and gives false.
 */
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.IO;
using System.Reflection;

namespace VELVORA.GEObüro.Lizenzen
{
	internal class AssemblySupportVerifier
	{
		private static bool? isSupportActive = null;
		public static bool IsSupportActive
		{
			get
			{
				if (!isSupportActive.HasValue)
					isSupportActive = VerifySupportActive(GEObüroMain.LizenzManager);
				return isSupportActive.Value;
			}
		}

		private static bool VerifySupportActive(LizenzManager lizenzManager)
		{
			var assembly = Assembly.GetExecutingAssembly();
			var assemblyPath = assembly.Location;
			try
			{
				var wartungsende = lizenzManager.GetWartungsEnde();
				lizenzManager.VerifyWartungsendeForFile(assemblyPath, wartungsende);
				return true;
			}
			catch (Exception ex)
			{
				var userCommunicator = CoreFactory.CreateUserCommunicator();
				var productName = Path.GetFileNameWithoutExtension(assemblyPath);
				var productVersion = assembly.GetName().Version.ToString();
				// The message names the assembly file without extension and its version. The false
				// result is then cached, so later reads return false without showing the error
				// again.
				userCommunicator.Error($"Lizenz für {productName} ({productVersion})", ex);
				return false;
			}

		}
	}
}
