/*
 * Filter values with change notification: optional date bounds and an optional
 * RechnungsdatenArtikelstamm ID.
 */
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public interface IRechnungsdatenFilterParameter : INotifyPropertyChanged
	{
		#region Properties
		DateTime? DatumVon { get; }
		DateTime? DatumBis { get; }
		int? RechnungsdatenArtikelstammID { get; }
		#endregion Properties
	}
}
