using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// Every Land can be chosen.
    /// </summary>
    public class LandFilterGenerator : IGemarkungFilterGenerator
    {
        public string GetFilter() => $"[Typ]={(int)BaseGemarkungsRepository.Typen.Land}";
    }
}
