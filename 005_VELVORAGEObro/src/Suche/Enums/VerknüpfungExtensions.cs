/*
 * Converts a Verknüpfung to the SQL joining text: AND, OR, or (OR) for OderInKlammer, and an empty
 * string for any other value.
 */
namespace VELVORA.GEObüro.Suche.Enums
{
    public static class VerknüpfungExtensions
    {
        public static string ToSql(this Verknüpfung verknüpfung)
        {
            switch (verknüpfung)
            {
                case Verknüpfung.Und:
                    return "AND";
                case Verknüpfung.Oder:
                    return "OR";
                case Verknüpfung.OderInKlammer:
                    return "(OR)";
                default:
                    return string.Empty;
            }
        }
    }
}
