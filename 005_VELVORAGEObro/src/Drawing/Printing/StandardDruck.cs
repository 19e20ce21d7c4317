/*
 * Fallback printing that accepts any file name and hands the file to a shell-based printer,
 * created lazily on the first print. A copy count of exactly zero skips printing; otherwise only
 * the file path and the configured printer name are passed on.
 */
using System;
using VELVORA.Core.Printing;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Drawing.Printing
{
	public class StandardDruck : DokumentDruck
	{
		private readonly Lazy<ShellExecutePrinter> shellExecutePrinter;

		public StandardDruck(Lazy<ShellExecutePrinter> shellExecutePrinter)
		{
			this.shellExecutePrinter = shellExecutePrinter;
		}

		public override bool IsVerarbeitbaresDokument(string filename)
		{
			return true;
		}

		public override void drucke(DruckDokument dokument, DruckKonfiguration konfiguration)
		{
			if (konfiguration.CopyCount == 0)
				return; // Keine Kopien bedeutet auch keinen Druck: Job ist fertig. Also nix wie weg hier. 

			Print(dokument, konfiguration);
		}

		private string Print(DruckDokument dokument, DruckKonfiguration konfiguration)
		{
			var tempPath = dokument.DateiName;
			shellExecutePrinter.Value.Print(tempPath, konfiguration.PrinterName);
			return tempPath;
		}
	}
}
