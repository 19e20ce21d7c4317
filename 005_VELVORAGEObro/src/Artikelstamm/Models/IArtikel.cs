/*
 * Article master record covering prices, unit, format, GUID and integer ID, module links,
 * Umsatzsteuer code, colour, icon and Konfig. It also provides a by-name indexer, Delete, and
 * row-state checks.
 */
using System;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
	public interface IArtikel
	{
		#region Properties
		bool Aktualisieren { get; set; }
		DateTime? Änderungsdatum { get; set; }
		bool? Benutzeränderung { get; set; }
		string Einheit { get; set; }
		decimal? Einkaufspreis { get; set; }
		/// <summary>
		/// Einzelpreis is non-nullable, while Einkaufspreis and ErlöskontoId may be null.
		/// </summary>
		decimal Einzelpreis { get; set; }
		Guid? ErlöskontoId { get; set; }
		int? Farbe { get; set; }
		string Format { get; set; }
		Guid Guid { get; set; }
		object Icon { get; set; }
		int Id { get; set; }
		string Konfig { get; set; }
		string Kurzname { get; set; }
		string ModulKlassenname { get; set; }
		string ModulName { get; set; }
		string Name { get; set; }
		string Paragraph { get; set; }
		int RechnungsmodulId { get; set; }
		int? Umsatzsteuer { get; set; }
		int? ERechnungEinheitId { get; set; }
		/// <summary>
		/// Reads or writes a field by its string name, alongside the typed properties.
		/// </summary>
		object this[string name] { get; set; }
		#endregion Properties

		#region Methods
		void Delete();
		bool IsDeleted();
		bool IsDetached();
		bool IsNew();
		#endregion Methods
	}
}
