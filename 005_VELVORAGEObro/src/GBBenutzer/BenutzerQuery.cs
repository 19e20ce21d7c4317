/*
 * Select query that loads all columns of all rows from GBBenutzer, with no parameters and no table
 * select.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select =>
            "\r\nSELECT *\r\nFROM GBBenutzer\r\n";

        public string TableSelect => null;
    }
}
