using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Gemarkungen
{
    /// <summary>
    /// The status line of a land registry row: the names of its levels from the top down to its
    /// own, e.g. "Niedersachsen - Hannover - Langenhagen".
    /// </summary>
    public class GemarkungStatusLineGenerator
    {
        private readonly GemarkungsRepository gemarkungsRepository;

        public GemarkungStatusLineGenerator(GemarkungsRepository gemarkungsRepository)
        {
            this.gemarkungsRepository = gemarkungsRepository;
        }

        /// <summary>
        /// Empty for no row and for a deleted or detached one.
        /// </summary>
        public string GetStatusLine(DataRow row)
        {
            if (row == null || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                return string.Empty;
            var names = gemarkungsRepository.GetLinkRows(row).Reverse().Append(row).Select(r => r["Name"].ToString());
            return string.Join(" - ", names);
        }
    }
}
