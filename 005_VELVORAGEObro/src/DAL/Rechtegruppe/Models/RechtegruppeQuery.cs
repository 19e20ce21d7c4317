using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    /// <summary>
    /// The rights group with the id set, or every rights group while no int id is set.
    /// </summary>
    public class RechtegruppeQuery : ISelectQuery, IIdSupporting
    {
        public object Id { get; set; }

        public IEnumerable<object> Parameters => Id is int id ? new object[] { id } : null;

        public string Select => Id is int ? "SELECT * FROM GBRechtegruppe WHERE ID = ?" : "SELECT * FROM GBRechtegruppe ORDER BY Name";

        public string TableSelect => "SELECT * FROM GBRechtegruppe";
    }
}
