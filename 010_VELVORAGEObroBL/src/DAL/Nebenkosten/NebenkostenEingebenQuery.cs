using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Nebenkosten
{
    /// <summary>
    /// The incidental costs that are not billed yet.
    /// </summary>
    public class NebenkostenEingebenQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select => "SELECT * FROM GBNebenkosten WHERE abgerechnet = 0";

        public string TableSelect => "SELECT * FROM GBNebenkosten";
    }
}
