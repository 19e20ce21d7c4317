/*
 * Entitlement for one order: an optional reason, free text and an attachment.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Berechtigung
    {
        public Gründe? AuszugInteresse { get; set; }
        public string Sonstiges { get; set; }
        public DateiAnhang VollmachtDokument { get; set; }
    }
}
