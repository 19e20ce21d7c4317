/*
 * Article group with a GUID Id, a name, a hide flag, an optional Buchungsart and Konto, and a
 * readability flag, plus Rename and Delete.
 */
using System;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
	public interface IArtikelgruppe
	{
		#region Properties
		bool IsReadable { get; }
		bool Ausblenden { get; set; }
		int? Buchungsart { get; set; }
		Guid Id { get; }
		int? Konto { get; set; }
		string Name { get; set; }
		#endregion Properties

		#region Methods
		void Rename(string newName);
		void Delete();
		#endregion Methods
	}
}
