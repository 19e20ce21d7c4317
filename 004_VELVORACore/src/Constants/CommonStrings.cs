namespace VELVORA.Core.Constants
{
    /// <summary>
    /// Strings used throughout the program.
    /// </summary>
    public static class CommonStrings
    {
        public const string BackSlash = @"\";
    }
}
