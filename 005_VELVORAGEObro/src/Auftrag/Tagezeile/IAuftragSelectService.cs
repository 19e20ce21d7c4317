/*
 * Returns the ID of a chosen Auftrag as a nullable int.
 */
namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public interface IAuftragSelectService
	{
		int? ChooseAuftragId();
	}
}
