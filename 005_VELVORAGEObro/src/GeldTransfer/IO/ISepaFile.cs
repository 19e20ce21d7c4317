/*
 * Builds a SEPA file from a sequence of SEPA items.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
    internal interface ISepaFile
    {
        void CreateBy(IEnumerable<ISepaItem> items);
    }
}
