/*
 * File attachment given as a name plus raw byte content.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class DateiAnhang
    {
        public string DateiName { get; set; }
        public byte[] Daten { get; set; }
    }
}
