// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.CheckEditImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class CheckEditImageOptions {
    public object Images { get; set; }
    public int ImageIndexChecked { get; set; } = -1;
    public int ImageIndexUnchecked { get; set; } = -1;
    public int ImageIndexGrayed { get; set; } = -1;
    public Image ImageChecked { get; set; }
    public Image ImageUnchecked { get; set; }
    public Image ImageGrayed { get; set; }
}
