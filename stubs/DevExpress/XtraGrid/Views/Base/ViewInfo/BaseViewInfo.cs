// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base.ViewInfo;

/// <summary>What a view shows and where.</summary>
public class BaseViewInfo {
}
