// Stand-in for GMap.NET's tile cache interface.
using System;

namespace GMap.NET
{
    public interface PureImageCache
    {
        /// <summary>Deletes the tiles older than the date (of the given provider) and returns how many went.</summary>
        int DeleteOlderThan(DateTime date, int? type);
    }
}
