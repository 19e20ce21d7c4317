/*
 * Validates every row of the Tagezeile table before saving. It records at most one error per row
 * and throws a CancelException if any row still has errors.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public class TagezeileVerifier : IVerifier
	{
		private readonly TagezeileRepository repository;

		public TagezeileVerifier(TagezeileRepository repository)
		{
			this.repository = repository;
		}

		public void Verify()
		{
			foreach(DataRow row in this.repository.DataTable.Rows)
			{
				// Clearing first removes errors left over from an earlier run, so only current
				// problems remain.
				row.ClearErrors();

				var item = new TagezeileItem(row);

				// Because of the else-if chain, only the first failing rule is reported. A
				// negative duration hides a missing Tätigkeitsart.
				if(item.SollDauer < 0)
				{
					row.RowError = "Dauer darf nicht kleiner als 0 sein.";
				}
				else if(item.TätigkeitsartId == 0)
				{
					row.RowError = "Tätigkeitsart wurde nicht definiert.";
				}
				else if(TagezeileListe.IsTagebuchGesperrt(row, "Tagezeile"))
				{
					row.RowError = "Der zugewiesene Auftrag ist gesperrt.";
				}
			}

			if(this.repository.DataTable.HasErrors)
			{
				throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
			}
		}
	}
}
