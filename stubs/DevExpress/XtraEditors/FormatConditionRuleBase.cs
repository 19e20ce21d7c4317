// Stand-in for DevExpress (DevExpress.XtraEditors.FormatConditionRuleBase): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors;

public abstract class FormatConditionRuleBase {
}
