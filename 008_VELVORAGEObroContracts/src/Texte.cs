/*
 * Holds one const message; callers compile its value in.
 */
namespace VELVORA.GEObüro.Contracts
{
    public class Texte
    {
        public const string FilterResults = "Es werden nicht alle Einträge angezeigt. Suche eingrenzen ...";
    }
}
