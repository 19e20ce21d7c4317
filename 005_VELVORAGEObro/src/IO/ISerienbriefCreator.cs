/*
 * Merges a data file into an RTF letter file, and is disposable.
 */
using System;

namespace VELVORA.GEObüro.IO
{
    public interface ISerienbriefCreator : IDisposable
    {
        void Merge(string datFile, string intoRtfFile);
    }
}
