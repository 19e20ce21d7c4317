using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The Gemeinde rows below the lowest level chosen above them.
    /// </summary>
    public class GemeindeFilterGenerator : LevelFilterGenerator
    {
        public GemeindeFilterGenerator(GemarkungLocation location, string[] columnNames)
            : base(location, columnNames, BaseGemarkungsRepository.Typen.Gemeinde)
        {
        }
    }
}
