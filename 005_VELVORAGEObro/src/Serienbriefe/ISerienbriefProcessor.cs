/*
 * Processes nullable address ids together with their count, a document id, a file name and a
 * callback that takes two ints.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefProcessor
    {
        void Process(IEnumerator<int?> adressIds, int anzahlAdressen, int docId, string fileName, Action<int, int> vorgangSetzen);
    }
}
