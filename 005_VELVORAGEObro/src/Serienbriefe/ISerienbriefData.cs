/*
 * Counts the addresses in a dat file and yields nullable ints while generating files from its
 * lines.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefData
    {
        int CountAdressen(string datFileToSplit);

        IEnumerator<int?> GenerateFileForLinesFrom(string datFileToSplit);
    }
}
