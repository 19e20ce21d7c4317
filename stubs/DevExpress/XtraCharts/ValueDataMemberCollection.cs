// Stand-in for DevExpress (DevExpress.XtraCharts.ValueDataMemberCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class ValueDataMemberCollection : List<string> {
    public void AddRange(params string[] members) => base.AddRange(members);
}
