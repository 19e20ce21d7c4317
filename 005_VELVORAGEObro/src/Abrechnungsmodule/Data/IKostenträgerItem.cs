/*
 * Kostenträger entry with display data (names, ARGB colour, tag and value) and settable links to
 * an address, an ID, an invoice number and an Auftrag. IsDefined, Valid and RechnungGesperrt carry
 * its state flags.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public interface IKostenträgerItem
	{
		#region Properties
		string Kurzname { get; }
		string Langname { get; }
		object Tag { get; set; }
		object Wert { get; }
		int ArgbFarbe { get; }
		bool IsDefined { get; }
		int KostenträgerAdressID { get; set; }
		string KostenträgerName { get; set; }
		int KostenträgerID { get; set; }
		string Name { get; }
		string Name1 { get; set; }
		int? RechnungsnummerID { get; set; }
		int? AuftragId { get; set; }
		bool RechnungGesperrt { get; set; }
		bool Valid { get; set; }
		#endregion Properties
	}
}
