using System;
using System.IO;

namespace VELVORA.GEObüro.Lizenzen
{
	internal static class LizenzManagerExtensions
	{
		/// <summary>
		/// Wirft Ausnahme, wenn das Wartungsende überschritten ist.
		/// </summary>
		/// <param name="lizenzManager">LizenzManager</param>
		/// <param name="filePath">bs.exe-File</param>
		/// <param name="wartungBis">Wartungsende</param>
		/// <exception cref="Exception">Wartung überschritten.</exception>
		public static void VerifyWartungsendeForFile(this LizenzManager lizenzManager,
			string filePath, DateTime? wartungBis = null)
		{
			// The time part is dropped, so a file written on the last maintenance day passes.
			var lastWriteTime = GetDateOf(filePath);

			// An explicit end date takes precedence over the manager's WartungBis.
			if ((wartungBis ?? lizenzManager.WartungBis) < lastWriteTime)
				throw new Exception("Das Wartungsende Ihrer Lizenzdatei wurde erreicht.\nBitte aktualisieren Sie die Lizenz.");
		}

		private static DateTime GetDateOf(string file)
		{
			return File.GetLastWriteTime(file).Date;
		}
	}
}
