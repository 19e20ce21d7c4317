using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    /// <summary>
    /// The rights groups, with the document access per process kind that each group stores as a
    /// comma-separated list of process kind ids in Vorgangszugriff. A group whose list is NULL may
    /// open the documents of every process kind; an empty list allows none.
    /// </summary>
    public class RechtegruppeRepository : DataRowItemRepository<RechtegruppeItem, IRechtegruppeItem>
    {
        public RechtegruppeRepository(IDbConnector connector) : base(connector, new RechtegruppeQuery())
        {
        }

        /// <summary>
        /// Every process kind, allowed as the group's Vorgangszugriff says.
        /// </summary>
        public BindingList<RechtegruppeVorgangsartItem> GetRechtegruppeVorgangsarten(IRechtegruppeItem rechtegruppe)
        {
            var erlaubt = ParseVorgangszugriff(rechtegruppe.Vorgangszugriff);
            var result = new BindingList<RechtegruppeVorgangsartItem>();
            using (var adapter = connector.CreateDataAdapter("SELECT ID, Name, Kurzname FROM GBVorgangsart ORDER BY Name"))
            using (var table = new DataTable())
            {
                adapter.Fill(table);
                foreach (DataRow row in table.Rows)
                {
                    var id = (int)row["ID"];
                    result.Add(new RechtegruppeVorgangsartItem(id, row["Name"] as string, row["Kurzname"] as string, erlaubt == null || erlaubt.Contains(id)));
                }
            }
            return result;
        }

        /// <summary>
        /// The stored Vorgangszugriff of a group, or null when the group stores none.
        /// </summary>
        public string GetRechtegruppeVorgangszugriff(int rechtegruppeId)
        {
            return connector.ExecuteScalar<string>("SELECT Vorgangszugriff FROM GBRechtegruppe WHERE ID = ?", rechtegruppeId);
        }

        /// <summary>
        /// The ids of the allowed process kinds, comma-separated, e.g. "3,7".
        /// </summary>
        public string GetVorgangszugriff(IEnumerable<RechtegruppeVorgangsartItem> vorgangsarten)
        {
            return string.Join(",", (vorgangsarten ?? Enumerable.Empty<RechtegruppeVorgangsartItem>()).Where(v => v.Zugriff).Select(v => v.Id));
        }

        /// <summary>
        /// Whether any user belongs to the group.
        /// </summary>
        public bool IsRechtegruppeInUse(int rechtegruppeId)
        {
            return connector.ExecuteScalar<int>("SELECT COUNT(*) FROM GBBenutzer WHERE #Rechtegruppe = ?", rechtegruppeId) > 0;
        }

        /// <summary>
        /// Whether the name differs from the stored name of the group, or the group is not stored
        /// yet.
        /// </summary>
        public bool IsNameNew(int rechtegruppeId, string name)
        {
            var gespeichert = connector.ExecuteScalar<string>("SELECT Name FROM GBRechtegruppe WHERE ID = ?", rechtegruppeId);
            return !string.Equals(gespeichert, name);
        }

        public bool ExistsRechtegruppe(string name)
        {
            return connector.ExecuteScalar<int>("SELECT COUNT(*) FROM GBRechtegruppe WHERE Name = ?", name) > 0;
        }

        /// <summary>
        /// Null for a NULL list, which allows every process kind; otherwise the ids in the list.
        /// </summary>
        public static HashSet<int> ParseVorgangszugriff(string vorgangszugriff)
        {
            if (vorgangszugriff == null)
                return null;
            return new HashSet<int>(vorgangszugriff.Split(',').Select(s => int.TryParse(s.Trim(), out var id) ? id : (int?)null).Where(id => id.HasValue).Select(id => id.Value));
        }
    }
}
