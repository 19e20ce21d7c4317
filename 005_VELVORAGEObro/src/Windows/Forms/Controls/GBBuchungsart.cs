using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBuchungsart.
  /// </summary>
  public class GBBuchungsart : GBObjekt {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// The constructor is private, so outside code cannot create this control directly.
    /// </summary>
    private GBBuchungsart() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Only the designer container is released here; everything else is left to the base class.
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // GBBuchungsart
      // 
      this.Name = "GBBuchungsart";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
