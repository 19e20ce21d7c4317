using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// A Kassenzeichen of the SAP BS interface: Ein-/Ausgabeart, Stammnummer and the check digit
    /// of the person account, written as three groups of digits ("12345.0000004711.3") or as
    /// one run of digits (5 + 10 + 1).
    /// </summary>
    public class SapBsKassenzeichen
    {
        public int EinAusgabeArt { get; }
        public int Stammnummer { get; }
        public int PrüfzifferPersonenKonto { get; }

        public SapBsKassenzeichen(string kassenzeichen)
        {
            string[] teile = Regex.Split((kassenzeichen ?? string.Empty).Trim(), @"\D+");
            if (teile.Length != 3)
            {
                string ziffern = string.Concat(teile).PadLeft(16, '0');
                teile = new[] { ziffern.Substring(0, ziffern.Length - 11), ziffern.Substring(ziffern.Length - 11, 10), ziffern.Substring(ziffern.Length - 1) };
            }
            EinAusgabeArt = int.Parse(teile[0]);
            Stammnummer = int.Parse(teile[1]);
            PrüfzifferPersonenKonto = int.Parse(teile[2]);
        }
    }
}
