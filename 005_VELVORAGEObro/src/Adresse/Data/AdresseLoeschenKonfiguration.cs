/*
 * Holds the address IDs and five boolean flags that configure an address deletion; the class only
 * stores these values and has no logic.
 */
namespace VELVORA.GEObüro.Adresse.Data
{
    internal class AdresseLöschenKonfiguration
    {
        public int[] AdressIds { get; set; }
        public bool LöscheAdressenOhneAuftrag { get; set; }
        public bool LöscheAdressVorgängeOhneAuftrag { get; set; }
        public bool LöscheAdressDokumenteOhneAuftrag { get; set; }
        public bool LöscheAdressNotizen { get; set; }
        public bool LöscheAdressExtras { get; set; }
    }
}
