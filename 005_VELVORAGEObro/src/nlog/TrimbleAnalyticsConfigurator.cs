/*
 * Adds the analytics logger to NLog when the setting enables it, and returns whether it did. A
 * license that VelvoraLizenzAnalyser recognizes picks the develop target, and any other picks the
 * production target. The client name and the office short name go to the configuration along with
 * the chosen target.
 */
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
	public class TrimbleAnalyticsConfigurator
	{
		public static bool AddTrimbleAnalyticsLogger()
		{
			bool isTrimbleAnalyticsActive = GEObüroMain.GBEinstellungen.TrimbleAnalyticsActive;
			// With the setting off, no license is read and nothing is configured.
			if (!isTrimbleAnalyticsActive)
				return false;

			ILizenzManager lizenzManager = Data.OleDb.GBDB.LizenzManager;
			// The targets are passed as factories, so only the chosen one is created.
			TrimbleAnalyticsTarget brimetoAnalyticsTarget = ChooseTrimbleAnalyticsTarget(
				lizenzManager,
				onDevelopTarget: () => TrimbleAnalyticsTarget.CreateDevelopTarget(),
				onProductionTarget: () => TrimbleAnalyticsTarget.CreateProductionTarget()
			);

			var systemInfo = new SystemInfo();
			var clientName = systemInfo.GetClientName();
			NlogTrimbleAnalyticsConfigurator.ConfigurationForTrimbleAnalytics(brimetoAnalyticsTarget, clientName, lizenzManager.BueroKurzname);
			return true;
		}

		private static TrimbleAnalyticsTarget ChooseTrimbleAnalyticsTarget(
			ILizenzManager lizenzManager,
			Func<TrimbleAnalyticsTarget> onDevelopTarget,
			Func<TrimbleAnalyticsTarget> onProductionTarget)
		{
			if (VelvoraLizenzAnalyser.IsVelvoraLizenzIn(lizenzManager))
				return onDevelopTarget();
			else
				return onProductionTarget();
		}
	}
}
