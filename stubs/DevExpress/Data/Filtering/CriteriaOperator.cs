// Stand-in for DevExpress (DevExpress.Data.Filtering.CriteriaOperator): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

public class CriteriaOperator {
}
