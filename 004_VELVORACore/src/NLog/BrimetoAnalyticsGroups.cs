namespace VELVORA.Core.NLog
{
    /// <summary>
    /// The group names of analytics events.
    /// </summary>
    public static class BrimetoAnalyticsGroups
    {
        public const string Settings = "Settings";
        public const string Logon = "Logon";
    }

    /// <summary>
    /// The event names of analytics events.
    /// </summary>
    public static class BrimetoAnalyticsEvent
    {
        public const string Start = "Start";
        public const string Open = "Open";
        public const string OpenSubPage = "OpenSubPage";
        public const string Action = "Action";
        public const string Auth = "Auth";
        public const string Feedback = "Feedback";
    }
}
