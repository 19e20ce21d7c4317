/*
 * Converts comma-separated ids to ints and back; empty entries are skipped, so "3,,7," gives [3,
 * 7], and non-numeric entries make int.Parse throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data;

public class IdConverter
{
    public static int[] ConvertToIntArray(string idCsv)
    {
        return idCsv.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => int.Parse(s))
                    .ToArray();
    }

    public static string ConvertToCsv(IEnumerable<int> ids)
    {
        return string.Join(",", ids);
    }
}
