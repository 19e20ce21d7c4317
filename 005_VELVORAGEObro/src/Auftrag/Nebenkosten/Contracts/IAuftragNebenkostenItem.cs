/*
 * Nebenkosten row of an Auftrag with change notification. Its links map to #-prefixed columns, and
 * Rechnungsdaten and Artikelstamm are read-only, displayed as Ansatz and Leistung.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten.Contracts
{
	public interface IAuftragNebenkostenItem : IDataRow, INotifyPropertyChanged
	{
		#region Properties
		int Id { get; }
		DateTime Datum { get; set; }
		bool Abgerechnet { get; set; }

		[Column("#Nebenkostenart")]
		int Nebenkostenart { get; set; }

		[Column("#Abrechnungsart")]
		int Abrechnungsart { get; set; }

		[Column("#Auftrag")]
		int Auftrag { get; set; }

		/// <summary>
		/// Anzahl is a nullable float, while Betrag is a required decimal.
		/// </summary>
		float? Anzahl { get; set; }
		decimal Betrag { get; set; }
		string Text { get; set; }

		[Column("#Vorgang")]
		int? Vorgang { get; set; }

		/// <summary>
		/// Unlike the other links, this one maps to an underscore-prefixed column instead of a
		/// #-prefixed one.
		/// </summary>
		[Column("_RechnungsdatenArtikelstamm")]
		int? RechnungsdatenArtikelstamm { get; set; }

		[Column("#Rechnungsdaten")]
		[DisplayName("Ansatz")]
		int? Rechnungsdaten { get; }

		[Column("#Artikelstamm")]
		[DisplayName("Leistung")]
		int? Artikelstamm { get; }
		#endregion Properties
	}
}
