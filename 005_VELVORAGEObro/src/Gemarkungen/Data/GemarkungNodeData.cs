using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// What a node of the land registry tree stands for: the row of its level (none for the root).
    /// </summary>
    public class GemarkungNodeData
    {
        public GemarkungNodeData(DataRow row)
        {
            Row = row;
        }

        public DataRow Row { get; }
    }
}
