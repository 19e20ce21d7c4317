using System;
using System.Text;

namespace VELVORA.GEObüro.Text
{
    public class String
    {
        private char[] b;

        public String(char[] value)
        {
            this.b = value;
        }

        /// <summary>
        /// Two upper-case letters of today's day name in the current culture, five characters
        /// derived from b, then the day of month. b needs at least 9 characters, and the result
        /// changes daily.
        /// </summary>
        private string GetText()
        {
            DateTime today = DateTime.Today;
            StringBuilder retVal = new StringBuilder();
            retVal.Append(today.ToString("dddd").ToUpper().Substring(0, 2));
            char[] lastPart = { (char)(this.b[4] - 1), (char)(this.b[8] + 4), (char)(this.b[2] - 4), (char)(this.b[0] - 10), (char)(this.b[7] - 4) };
            retVal.Append(new string(lastPart));
            retVal.Append(today.ToString("dd"));
            return retVal.ToString();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Defined only with the string on the left; a null String throws.
        /// </summary>
        public static bool operator ==(string b, String a)
        {
            return a.GetText() == b;
        }

        public static bool operator !=(string b, String a)
        {
            return a.GetText() != b;
        }
    }
}
