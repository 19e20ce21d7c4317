// Stands in for Wms.Client.Retriever: the shared settings of the map requests; the proxy set here is the one
// WMSPicture sends its requests through.
using System.Net;

namespace Wms.Client
{
    public static class Retriever
    {
        /// <summary>The proxy for every map request; null uses the system's default proxy.</summary>
        public static IWebProxy Proxy { get; set; }
    }
}
