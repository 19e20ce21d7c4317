/*
 * Selects the GBTageStamm rows of one employee on one date by placing MitarbeiterId and Datum,
 * formatted as an invariant yyyyMMdd HH:mm:ss literal, directly into the query text, with no
 * parameters and no TableSelect.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class TagestammQuery : ISelectQuery, IIdSupporting
    {
        public int MitarbeiterId { get; set; }
        public DateTime Datum { get; set; }
        public IEnumerable<object> Parameters => null;
        public string Select => $"Select * from GBTageStamm where #Mitarbeiter = {MitarbeiterId} and Datum = '{Datum.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}'";
        public string TableSelect => null;
        public object Id { get; set; }
    }
}
