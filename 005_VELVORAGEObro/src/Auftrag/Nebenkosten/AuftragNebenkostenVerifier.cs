/*
 * Checks every cost row in the repository's table before saving. It marks each row whose order is
 * locked, then throws a CancelException if any row carries an error.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Dal;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten
{
	public class AuftragNebenkostenVerifier : IVerifier
	{
		private readonly AuftragNebenkostenRepository repository;

		public AuftragNebenkostenVerifier(AuftragNebenkostenRepository repository)
		{
			this.repository = repository;
		}

		public void Verify()
		{
			foreach (System.Data.DataRow row in repository.DataTable.Rows)
			{
				// Errors from an earlier run are cleared first, so only the current lock state
				// counts.
				row.ClearErrors();

				if (TagezeileListe.IsTagebuchGesperrt(row, "Nebenkosten"))
					row.RowError = "Der zugewiesene Auftrag ist gesperrt.";
			}

			if (repository.DataTable.HasErrors)
				throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
		}
	}
}
