/*
 * Portal contact whose identity prefers RecipientId. Equals treats two non-null RecipientIds as
 * deciding on their own. Otherwise it compares name, company, phone and address field by field.
 * GetHashCode hashes RecipientId when it is present and the ToString text when it is not.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Kontakt
    {
        public int? Id { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Firma { get; set; }
        public string Telefon { get; set; }
        public Adresse Adresse { get; set; } = new Adresse();
        public string RecipientId { get; set; }

        public override int GetHashCode()
        {
            return RecipientId != null ? RecipientId.GetHashCode() : ToString().GetHashCode();
        }

        public override string ToString() => Vorname + " " + Nachname + ", " + Firma + ", " + Telefon + ", " + RecipientId;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var k = obj as Kontakt;
            if (k == null)
                return false;

            // Example: ids "a" and "a" give true, and "a" and "b" give false. "a" against null
            // falls through to the field comparison.
            if (RecipientId != null && RecipientId == k.RecipientId)
                return true;
            else if (RecipientId != null && k.RecipientId != null)
                return false;
            else
                return Vorname == k.Vorname
                    && Nachname == k.Nachname
                    && Firma == k.Firma
                    && Telefon == k.Telefon
                    && Equals(Adresse, k.Adresse);
        }
    }
}
