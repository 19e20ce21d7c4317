// Stand-in for DevExpress (DevExpress.XtraEditors.FormatConditionRuleExpression): plain Windows Forms, no look and feel of its own.
// The stand-in grid keeps the rule but does not evaluate its expression.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

public class FormatConditionRuleExpression : FormatConditionRuleBase {
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public string Expression { get; set; }
    public string PredefinedName { get; set; }
}
