/*
 * Parses a letter file for an order and adds it to printing, returning a nullable int and passing
 * the file name out.
 */
using VELVORA.GEObüro.ML;
using System;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.IO
{
    public interface ISerienbriefRtfProcessor : IDisposable
    {
        int? ParseAndAddToPrint(string datei, int auftragsId, out string fileName);

        Action<int, int> VorgangSetzen { get; }
    }
}
