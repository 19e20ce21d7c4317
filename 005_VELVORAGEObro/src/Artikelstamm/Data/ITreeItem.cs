/*
 * Tree node with a name, a hide flag, optional Buchungstyp and account IDs, a Kurzname, and a
 * read-only tag and string ID.
 */
namespace VELVORA.GEObüro.Artikelstamm.Data
{
	public interface ITreeItem
	{
		#region Properties
		string Name { get; set; }
		bool Ausblenden { get; set; }
		int? Buchungstyp { get; set; }
		int? Konto { get; set; }
		int? Abschlagskonto { get; set; }
		string Kurzname { get; set; }
		object Tag { get; }
		string Id { get; }
		#endregion Properties
	}
}
