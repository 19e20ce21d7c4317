// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.ILabel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

public interface ILabel {
    string Name { get; set; }
    string Text { get; set; }
}
