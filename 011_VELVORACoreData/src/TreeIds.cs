/*
 * Splits comma-separated text into integers and skips empty entries, so "3,,7" gives [3, 7]; a
 * non-numeric part makes int.Parse throw.
 */
using System;
using System.Linq;

namespace VELVORA.Core.Data
{
    public class TreeIds
    {
        public static int[] Convert(string idText)
        {
            return (from string s in idText.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    select int.Parse(s)).ToArray();
        }
   }
}
