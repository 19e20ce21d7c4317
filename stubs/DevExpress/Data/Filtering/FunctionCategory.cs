// Stand-in for DevExpress (DevExpress.Data.Filtering.FunctionCategory): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

public enum FunctionCategory { DateTime, Logical, Math, Text, All }
