/*
 * Records a batch of SEPA items.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
    internal interface ISepaLog
    {
        void Write(IEnumerable<ISepaItem> items);
    }
}
