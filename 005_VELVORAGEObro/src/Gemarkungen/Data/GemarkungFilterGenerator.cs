using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The Gemarkung rows below the lowest level chosen above them.
    /// </summary>
    public class GemarkungFilterGenerator : LevelFilterGenerator
    {
        public GemarkungFilterGenerator(GemarkungLocation location, string[] columnNames)
            : base(location, columnNames, BaseGemarkungsRepository.Typen.Gemarkung)
        {
        }
    }
}
