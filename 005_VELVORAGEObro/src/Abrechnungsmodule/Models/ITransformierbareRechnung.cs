/*
 * Two data-row contracts, each with change notification and an Auswahl flag. IAngebot links to an
 * Auftrag, a Vorgang and Rechnungsdaten. IÜberschreibbareRechnung adds a Gesperrt flag plus a
 * read-only DokumentMonitor user name and an Info text.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
	public interface IAngebot : IDataRow, INotifyPropertyChanged
	{
		bool Auswahl { get; set; }
		int AngebotId { get; set; }
		int AuftragId { get; set; }
		int VorgangId { get; set; }
		int RechnungsdatenId { get; set; }
		long Nummer { get; set; }
	}

	public interface IÜberschreibbareRechnung : IDataRow, INotifyPropertyChanged
	{
		bool Auswahl { get; set; }
		int Id { get; set; }
		int AuftragId { get; set; }
		int VorgangId { get; set; }
		string DokumentMonitorBenutzername { get; }
		long Nummer { get; set; }
		bool Gesperrt { get; set; }
		string Info { get; }
	}
}
