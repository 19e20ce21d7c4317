using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The Bezirk rows below the lowest level chosen above them.
    /// </summary>
    public class BezirkFilterGenerator : LevelFilterGenerator
    {
        public BezirkFilterGenerator(GemarkungLocation location, string[] columnNames)
            : base(location, columnNames, BaseGemarkungsRepository.Typen.Bezirk)
        {
        }
    }
}
