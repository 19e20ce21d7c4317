using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The Kreis rows below the lowest level chosen above them.
    /// </summary>
    public class KreisFilterGenerator : LevelFilterGenerator
    {
        public KreisFilterGenerator(GemarkungLocation location, string[] columnNames)
            : base(location, columnNames, BaseGemarkungsRepository.Typen.Kreis)
        {
        }
    }
}
