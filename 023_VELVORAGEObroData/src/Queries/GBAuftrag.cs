/*
 * Selects order IDs with a Name made of Nummer and Abschnittname joined by a space, with NULL
 * parts treated as empty.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBAuftrag
    {
        public const string BsPortalBw_ProzessId = "ProzessId";

        private const string getNummern = "select ID, isnull(Nummer, '') + ' ' + isnull(Abschnittname,'') as Name from GBAuftrag";
        public static string GetNummernFor(string where)
        {
            // where is appended as given, with nothing added or escaped.
            return getNummern + " where " + where;
        }
        public static string GetNummernFor(int[] ids)
        {
            // IDs are joined with commas; {3,7} gives 'where ID in (3,7)'.
            return getNummern + " where ID in (" + string.Join(",", ids) + ")";
        }
    }
}
