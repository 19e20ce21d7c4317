// Stand-in for GMap.NET's GMaps, the map manager: it keeps no tile cache.
namespace GMap.NET
{
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        public PureImageCache PrimaryCache { get; set; } = new EmptyImageCache();
    }
}
