/*
 * Column-name constants for the BsPortalBw fields; BsPortalBw_Gesendet_am puts an underscore
 * before the computed name, giving "_Gesendet_am".
 */
namespace VELVORA.GEObüro.Data.Queries
{
	public class GBVorgang
	{
		public const string BsPortalBw_Anzahl = "Anzahl";
		public const string BsPortalBw_Gr_Din_A3 = "Gr_DIN_A3";

		public const string BsPortalBw_Senden = "Senden";
		public const string BsPortalBw_Gesendet_am_Computed = "Gesendet_am";
		public const string BsPortalBw_Gesendet_am = $"_{BsPortalBw_Gesendet_am_Computed}";

		public const string BsPortalBw_MessageId = "_MessageId";

	}
}
