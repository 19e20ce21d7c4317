// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.MaskProperties): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository;

public class MaskProperties {
    public MaskType MaskType { get; set; }
    public string EditMask { get; set; } = "";
    public bool UseMaskAsDisplayFormat { get; set; }
    public char PlaceHolder { get; set; } = '_';
    public bool ShowPlaceHolders { get; set; } = true;
}
