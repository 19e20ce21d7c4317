namespace VELVORA.GEObüro.StatistikAufträge.Properties
{
    /// <summary>
    /// Texts of the order statistics. The executors use the names of these entries as the field and
    /// action names that they dispatch on.
    /// </summary>
    internal static class Resources
    {
        internal static string Auftrag => "Auftrag";

        internal static string Datum => "Datum";

        internal static string Tagebuch => "Tagebuch";
    }
}
