/*
 * Treats a string as usable only when it is non-empty and does not start with '<'.
 */
namespace VELVORA.AuftragsexportSNExport.BL
{
    public static class PropertyValidation
    {
        public static bool IsValidString(string value)
        {
            return !string.IsNullOrEmpty(value) && !value.StartsWith("<");
        }
    }
}
