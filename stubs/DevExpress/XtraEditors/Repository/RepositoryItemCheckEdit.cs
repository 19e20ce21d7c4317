// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemCheckEdit : RepositoryItem {
    bool allowGrayed;
    public bool AllowGrayed { get => allowGrayed; set => Set(ref allowGrayed, value); }
    string caption;
    /// <summary>The text beside the check box.</summary>
    public string Caption { get => caption; set => Set(ref caption, value); }
    public object ValueGrayed { get; set; }
    /// <summary>The edit values of the checked and the unchecked state (true and false unless set).</summary>
    public object ValueChecked { get; set; } = true;
    public object ValueUnchecked { get; set; } = false;
    public CheckStyles CheckStyle { get; set; }
    public bool AutoWidth { get; set; }
    public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
    public Image PictureChecked { get => ImageOptions.ImageChecked; set => ImageOptions.ImageChecked = value; }
    public Image PictureUnchecked { get => ImageOptions.ImageUnchecked; set => ImageOptions.ImageUnchecked = value; }
    public Image PictureGrayed { get => ImageOptions.ImageGrayed; set => ImageOptions.ImageGrayed = value; }
    public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
    public int RadioGroupIndex { get; set; } = -1;
    public VertAlignment GlyphVAlignment { get; set; }
    public VertAlignment GlyphVerticalAlignment { get; set; }
    protected override BaseEdit CreateEditorCore() => new CheckEdit();
    /// <summary>How a null value is shown: Unchecked shows it as an empty check box.</summary>
    public StyleIndeterminate NullStyle { get; set; }
}
