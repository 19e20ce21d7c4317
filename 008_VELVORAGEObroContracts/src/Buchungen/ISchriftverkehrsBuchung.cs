/*
 * A booking with a Betrag on a KontoID, a Buchungsart_V2, an Ust flag and a double UstSatz.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public interface ISchriftverkehrsBuchung
	{
		decimal Betrag { get; set; }
		BuchungsArt_V2 Buchungsart { get; }
		int KontoID { get; set; }
		bool UstPfllichtig { get; }
		double UstSatz { get; }
	}
}
