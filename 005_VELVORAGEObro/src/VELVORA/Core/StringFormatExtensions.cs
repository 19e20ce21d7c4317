namespace VELVORA.Core
{
    public static class StringFormatExtensions
    {
        /// <summary>
        /// string.Format with the text as the format.
        /// </summary>
        public static string _Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
