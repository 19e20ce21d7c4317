// Stand-in for DevExpress (DevExpress.XtraScheduler.Xml.ReminderInfoCollectionXmlPersistenceHelper): plain Windows Forms, no look and feel of its own.
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.XtraScheduler.Xml;

/// <summary>Writes the reminders of an appointment as XML: a Reminders element with a Reminder element for each.</summary>
public class ReminderInfoCollectionXmlPersistenceHelper {
    readonly ReminderInfoCollection reminders;
    public ReminderInfoCollectionXmlPersistenceHelper(ReminderInfoCollection reminders) { this.reminders = reminders; }
    public string ToXml() => new XElement("Reminders", reminders.Select(r => new XElement("Reminder",
        new XAttribute("AlertTime", XmlConvert.ToString(r.AlertTime, XmlDateTimeSerializationMode.Unspecified)),
        new XAttribute("TimeBeforeStart", XmlConvert.ToString(r.TimeBeforeStart))))).ToString(SaveOptions.DisableFormatting);
}
