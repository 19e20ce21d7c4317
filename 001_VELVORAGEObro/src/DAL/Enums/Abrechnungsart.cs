/*
 * Billing kinds; explicit values keep each member's number fixed regardless of declaration order.
 */
namespace VELVORA.GEObüro.DAL.Enums
{
    public enum Abrechnungsart
    {
        AuslageUstFrei = 0,

        Auslage = 1,

        Erlös = 2,

        nichtAbrechnen = 3,

        ErlösUstFrei = 4,

        Fremdleistung = 5
    }
}
