/*
 * Extends the search look-up editor with an Image property, registering its repository item once
 * in the static constructor before any instance exists. ImageByValueEventArgs carries an edit
 * value and an image slot a handler may fill.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.Core.Forms.Editors
{
  public class SearchLookUpEditWithGlyph : SearchLookUpEdit
  {
    private Image imageCore;

    static SearchLookUpEditWithGlyph()
    {
      // Initializes the editor.
      RepositoryItemSearchLookUpEditWithGlyph.RegisterSearchLookUpEditWithGlyph();
    }

    public override string EditorTypeName
    {
      get
      {
        return "SearchLookUpEditWithGlyph";
      }
    }  

    /// <summary>
    /// The editor takes ownership of the assigned image: it is not copied on set and is disposed
    /// here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && imageCore != null)
      {
        imageCore.Dispose();
      }

      imageCore = null;
      base.Dispose(disposing);
    }

    [DefaultValue(null)]
    public Image Image
    {
      get
      {
        return imageCore;
      }
      set
      {
        imageCore = value;
        // Triggers a layout pass so the glyph bounds reflect the new image.
        LayoutChanged();
      }
    }
  }

  public class ImageByValueEventArgs : System.EventArgs
  {
    private object valueCore;

    public ImageByValueEventArgs(object value)
    {
      valueCore = value;
    }

    public object Value
    {
      get
      {
        return valueCore;
      }
    }

    public object Image { get; set; }
  }
}
