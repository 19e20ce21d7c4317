/*
 * Shows the columns of one DataTable as pairs of controls laid out side by side in a scrolling
 * panel. SetDataSource makes the shared DataSet hold only the given table and then rebuilds the
 * controls through the base class. Each set of controls built for a column has its second control
 * widened, its combo boxes made multiselect, and each control announced through
 * ColumnControlCreated. rearrangeControls then puts each label on the top row and the control
 * after it just below, moving right after each non-label control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class CustomTableUniversal : GBUniversal
  {
    private System.ComponentModel.IContainer components;

    public CustomTableUniversal()
    {
      InitializeComponent();
      this.panel.AutoScroll = true;
      // Resizing the panel no longer runs GBUniversal_Resize; with AutoScroll set, the panel
      // scrolls instead.
      this.panel.Resize -= new EventHandler(this.GBUniversal_Resize);
    }

    public void SetDataSource(DataTable table)
    {
      if(ds == null) {
        ds = new DataSet();
      } else {
        // Clearing the tables keeps the DataSet at exactly one table, so earlier tables leave no
        // columns behind.
        ds.Tables.Clear();
      }

      ds.Tables.Add(table);
      this.createControls();
    }

    protected override Control[] CreateColumnControl(DataColumn col)
    {
      Control[] ctrl = base.CreateColumnControl(col);

      // This indexes the second control, so the base must return at least two controls per column.
      ctrl[1].Width = 150;

      foreach(Control ctrl1 in ctrl) {
        if(ctrl1 is GBComboBox) {
          ((GBComboBox)ctrl1).Multiselect = true;
        }
        // The event fires for every returned control, labels included.
        OnColumnControlCreated(ctrl1);
      }

      return ctrl;
    }

    public event EventHandler<ControlEventArgs> ColumnControlCreated;
    private void OnColumnControlCreated(Control Control)
    {
      if(ColumnControlCreated != null) {
        ColumnControlCreated(this, new ControlEventArgs(Control));
      }
    }

    /// <summary>
    /// Arrangierung der einzelnen Komponenten des GBUniversal-Controls
    /// </summary>
    protected override void rearrangeControls()
    {
      // The names are swapped: lastLeft is used as the top and newTop as the left. For example,
      // with rand 5, a label 80 wide and 13 high, and an editor 150 wide, the label goes to (5,5),
      // the editor to (5,20), and the next pair starts at x 157.
      int lastLeft = rand;
      int newTop = rand;
      int maxHeight = 0;
      int maxWidth = 0;
      foreach(Control ct in this.panel.Controls) {
        ct.Left = newTop;

        if(ct is Label) {
          ct.Top = lastLeft;
          maxHeight = ct.Height;
          maxWidth = ct.Width;
        } else {
          ct.Top = lastLeft + maxHeight + 2;
          newTop = newTop + Math.Max(ct.Width, maxWidth) + 2;
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
      this.SuspendLayout();
      // 
      // CustomTableUniversal
      // 
      this.Name = "CustomTableUniversal";
      ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
