/*
 * Module entry in the article master with a class name, Name and Kurzname, a hide flag, an
 * optional Buchungsart and accounts, and a readability flag. It also offers Delete, Rename, Export
 * and row-state checks.
 */
namespace VELVORA.GEObüro.Artikelstamm.Models
{
	public interface IRechnungsmodul
	{
		#region Properties
		bool IsReadable { get; }
		string KlassenName { get; }
		string Name { get; set; }
		bool Ausblenden { get; set; }
		int? Buchungsart { get; set; }
		int? Abschlagskonto { get; set; }
		int? Konto { get; set; }
		string Kurzname { get; set; }
		int Id { get; }
		#endregion Properties

		#region Methods
		void Delete();
		void Rename(string newName);
		void Export();
		bool IsDeleted();
		bool IsNew();
		#endregion Methods
	}
}
