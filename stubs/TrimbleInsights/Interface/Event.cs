// Stand-in for the analytics client TrimbleInsights: one analytics event.
namespace TrimbleInsights.Interface;

public class Event {
    public string GroupName { get; set; }
    public string EventName { get; set; }
    public string AdditionalProperties { get; set; }
}
