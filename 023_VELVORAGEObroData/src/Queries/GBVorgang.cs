/*
 * Holds BsPortalBw field-name strings; Gesendet_am and _Gesendet_am differ only by the leading
 * underscore, and only the first one's field is named as computed.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBVorgang
    {
        public const string BsPortalBw_Anzahl = "Anzahl";
        public const string BsPortalBw_Gr_Din_A3 = "Gr_DIN_A3";
        public const string BsPortalBw_Senden = "Senden";
        public const string BsPortalBw_Gesendet_am_Computed = "Gesendet_am";
        public const string BsPortalBw_Gesendet_am = "_Gesendet_am";
        public const string BsPortalBw_MessageId = "_MessageId";

    }
}
