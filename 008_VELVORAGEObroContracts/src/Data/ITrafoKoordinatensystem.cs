/*
 * Exposes only the read-only name of a coordinate system.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ITrafoKoordinatensystem
    {
        string Name { get; }
    }
}
