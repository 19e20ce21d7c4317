/*
 * Defines two notifying data-row contracts. The first is a read-only monitored document entry with
 * a lock flag, deadline, correspondence number, owner, computer and path; the second is a history
 * entry that exposes only an id.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.ML;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Dokumente.Data
{
	public interface IDokumentMonitorItem : IDataRow, INotifyPropertyChanged
	{
		/// <summary>
		/// DateiSperre is the only settable member of the monitored entry.
		/// </summary>
		bool DateiSperre { get; set; }
		DateTime? Frist { get; }
		string Korrespondenznr { get; }
		int? VorgangsartId { get; }
		int? AdressId { get; }
		int? AuftragId { get; }
		string Computer { get; }
		string Dateipfad { get; }
		DateTime Datum { get; }
		int BenutzerId { get; }
		int DokumentId { get; }
		int Id { get; }
		string Name { get; }
	}

    public interface IDokumentenVerlaufItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }
    }
}
