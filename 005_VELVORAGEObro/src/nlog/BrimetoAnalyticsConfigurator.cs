using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.NLog;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.nlog
{
	/// <summary>
	/// Ermöglicht die Konfiguration des Logging mittels Brimeto Analytics
	/// </summary>
	public class BrimetoAnalyticsConfigurator
	{
		/// <summary>
		/// Returns false without configuring anything when analytics is switched off in the
		/// settings.
		/// </summary>
		public static bool AddBrimetoAnalyticsLogger()
		{
			bool isBrimetoAnalyticsActive = GEObüroMain.GBEinstellungen.BrimetoAnalyticsActive;
			if (!isBrimetoAnalyticsActive)
				return false;

			ILizenzManager lizenzManager = Data.OleDb.GBDB.LizenzManager;
			BrimetoAnalyticsTarget brimetoAnalyticsTarget = ChooseBrimetoAnalyticsTarget(
				lizenzManager,
				onDevelopTarget: () => BrimetoAnalyticsTarget.CreateDevelopTarget(),
				onProductionTarget: () => BrimetoAnalyticsTarget.CreateProductionTarget()
			);

			var systemInfo = new SystemInfo();
			var clientName = systemInfo.GetClientName();
			NlogBrimetoAnalyticsConfigurator.ConfigurationForBrimetoAnalytics(brimetoAnalyticsTarget, clientName, lizenzManager.BueroKurzname);
			return true;
		}

		private static BrimetoAnalyticsTarget ChooseBrimetoAnalyticsTarget(
			ILizenzManager lizenzManager,
			Func<BrimetoAnalyticsTarget> onDevelopTarget,
			Func<BrimetoAnalyticsTarget> onProductionTarget)
		{
			// Installations with an in-house licence log to the development target, all others to
			// production.
			if (VelvoraLizenzAnalyser.IsVelvoraLizenzIn(lizenzManager))
				return onDevelopTarget();
			else
				return onProductionTarget();
		}
	}
}
