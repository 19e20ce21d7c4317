// Stand-in for DevExpress (DevExpress.Data.SummaryMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public enum SummaryMode { AllRows, Selection, Mixed }
