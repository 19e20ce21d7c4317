// Part of the GMap.NET stand-in: a tile cache that holds nothing, since no tiles are loaded.
using System;

namespace GMap.NET
{
    public class EmptyImageCache : PureImageCache
    {
        public int DeleteOlderThan(DateTime date, int? type) => 0;
    }
}
