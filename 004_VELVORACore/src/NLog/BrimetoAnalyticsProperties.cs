namespace VELVORA.Core.NLog
{
    /// <summary>
    /// The properties sent with an analytics event. The defaults are set once when analytics is
    /// configured and go with every event.
    /// </summary>
    public class BrimetoAnalyticsProperties
    {
        public static string DefaultVersion { get; set; }

        public static string DefaultOfficeGUID { get; set; }

        public static string DefaultComputerGUID { get; set; }

        public string Version { get; set; } = DefaultVersion;

        public string OfficeGUID { get; set; } = DefaultOfficeGUID;

        public string ComputerGUID { get; set; } = DefaultComputerGUID;

        public string Method { get; set; }

        public string Page { get; set; }

        public string Name { get; set; }

        public int? Product { get; set; }

        public int? Support { get; set; }

        public string Comment { get; set; }
    }
}
