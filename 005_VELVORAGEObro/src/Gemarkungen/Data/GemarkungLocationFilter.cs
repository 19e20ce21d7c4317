using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// A view of the land registry table that keeps the rows its generator lets through; Reset
    /// applies the generator's filter anew, after the location changed.
    /// </summary>
    public class GemarkungLocationFilter
    {
        private readonly IGemarkungFilterGenerator filterGenerator;

        public GemarkungLocationFilter(DataTable table, IGemarkungFilterGenerator filterGenerator)
        {
            this.filterGenerator = filterGenerator;
            DataSource = new DataView(table) { Sort = "Name" };
            Reset();
        }

        public DataView DataSource { get; }

        public void Reset()
        {
            DataSource.RowFilter = filterGenerator.GetFilter();
        }
    }
}
