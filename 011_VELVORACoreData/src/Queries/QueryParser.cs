/*
 * Pulls the first table name after FROM out of a select, case-insensitively, with leading and
 * trailing brackets stripped. "select * from [dbo.Orders] o" gives "dbo.Orders" and no FROM gives
 * null.
 */
using System.Text.RegularExpressions;

namespace VELVORA.Core.Data.Queries 
{
    
    
    public class QueryParser
    {
        
        public static string GetTableNameFromSelect(string select)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@".*?\bFROM\b\s*[\[]*([\.|0-9|a-z|A-Z]+)?[\]]*", System.Text.RegularExpressions.RegexOptions.IgnoreCase|System.Text.RegularExpressions.RegexOptions.Singleline);
            System.Text.RegularExpressions.Match m = r.Match(select);
            if (m.Success)
                return m.Groups[1].Value;

            return null;
        }
    }
}
