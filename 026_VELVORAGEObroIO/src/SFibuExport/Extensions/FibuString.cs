/*
 * String helpers that pad a string on the right to a given length or cut it down to one; for
 * example "ab".AppendChars(5, '0') gives "ab000" and "abcdef".ShortenTo(3) gives "abc".
 */
namespace VELVORA.GEObüro.IO.SFibuExport.Extensions
{
    public static class FibuString
    {
        public static string AppendChars(this string str, int finalLength, char fillingChar)
        {
            var strEx = str;
            if (strEx.Length < finalLength)
            {
                strEx += new string(fillingChar, finalLength - strEx.Length);
            }
            return strEx;
        }

        public static string ShortenTo(this string str, int finalLength)
        {
            var strEx = str;
            if (strEx.Length > finalLength)
            {
                strEx = strEx.Substring(0, finalLength);
            }
            return strEx;
        }
    }
}
