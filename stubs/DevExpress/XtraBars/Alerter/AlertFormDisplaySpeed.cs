// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertFormDisplaySpeed): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

/// <summary>How fast an alert window appears; the stand-in shows it at once.</summary>
public enum AlertFormDisplaySpeed {
    Slow, Moderate, Fast, Instantly
}
