// Stand-in for GMap.NET's EmptyWebProxy: a proxy that sends everything directly.
using System;
using System.Net;

namespace GMap.NET.MapProviders
{
    public class EmptyWebProxy : IWebProxy
    {
        public static readonly EmptyWebProxy Instance = new EmptyWebProxy();

        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination) => destination;

        public bool IsBypassed(Uri host) => true;
    }
}
