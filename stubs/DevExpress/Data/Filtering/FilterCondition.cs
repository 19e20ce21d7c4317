// Stand-in for DevExpress (DevExpress.Data.Filtering.FilterCondition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

public enum FilterCondition {
    Default, Contains, StartsWith
}
