/*
 * Postal address whose equality and hash both come from the single string that ToString builds, so
 * two instances match exactly when their joined text matches.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Adresse
    {
        public string Straße { get; set; }
        public string Hausnr { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }

        public override string ToString()
        {
            return Straße + " " + Hausnr + ", " + Plz + " " + Ort;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var a = obj as Adresse;
            if (a == null)
                return false;

            // A null field concatenates as empty, so a null Plz and an empty Plz compare equal.
            return ToString() == a.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
