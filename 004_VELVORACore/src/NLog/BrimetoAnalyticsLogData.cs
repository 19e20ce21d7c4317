using Newtonsoft.Json;

namespace VELVORA.Core.NLog
{
    /// <summary>
    /// One analytics event, logged as the parameter of an Info message. Its text starts with Name,
    /// which lets targets and filters tell analytics events from other log events.
    /// </summary>
    public class BrimetoAnalyticsLogData
    {
        public const string Name = "BrimetoAnalytics";

        public BrimetoAnalyticsLogData(string groupName, string eventName)
        {
            GroupName = groupName;
            EventName = eventName;
        }

        public string GroupName { get; }

        public string EventName { get; }

        public BrimetoAnalyticsProperties Properties { get; } = new BrimetoAnalyticsProperties();

        public string GetPropertiesInJsonFormat()
        {
            return JsonConvert.SerializeObject(Properties, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        public override string ToString()
        {
            return $"{Name} {GroupName} {EventName} {GetPropertiesInJsonFormat()}";
        }
    }
}
