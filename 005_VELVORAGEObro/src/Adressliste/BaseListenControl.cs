/*
 * User control that lays out name, remark and colour editors beside a grid of list entries. It
 * exposes these designer-created controls, the grid view and the column manager of the grid column
 * initializer, so outside code can bind them, partly through IGridControlProvider.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Windows.Forms.Controls;

#pragma warning disable CS8618

namespace VELVORA.GEObüro.Adressliste;

public partial class BaseListenControl : DevExpress.XtraEditors.XtraUserControl, IGridControlProvider
{
    #region Properties
    public string GridControlGuid { get; set; }
    public DevExpress.XtraGrid.GridControl GridControl => gridControl1;

    public DevExpress.XtraGrid.Views.Grid.GridView GridView => gridView1;

    public TextEdit TextEditName => textEditName;

    public MemoEdit MemoEditBemerkung => memoEditBemerkung;
    public ColorEdit ColorEditFarbe => colorEditFarbe;

    public VELVORA.Core.Forms.AutoGridColumnManager AutoGridColumnManager => autoGridColumnInitializer1.AutoGridColumnManager;
    #endregion //Properties

    public BaseListenControl()
    {
        InitializeComponent();
    }

    public string GridControlName { get; set; }
}
