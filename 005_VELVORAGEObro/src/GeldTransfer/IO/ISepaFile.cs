using System.Collections.Generic;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
    /// <summary>
    /// Writes the SEPA file for the items.
    /// </summary>
    internal interface ISepaFile
    {
        void CreateBy(IEnumerable<ISepaItem> items);
    }
}
