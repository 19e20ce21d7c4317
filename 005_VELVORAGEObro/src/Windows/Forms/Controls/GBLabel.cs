/*
 * Label control that offers a WinForms-style ContentAlignment property and turns it into the
 * separate horizontal and vertical text options of the DevExpress appearance. Outside design mode,
 * new labels start transparent, vertically centred and auto-sized.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBLabel : DevExpress.XtraEditors.LabelControl
  {
    #region TextAlign
    [DefaultValue(ContentAlignment.MiddleLeft)]
    public ContentAlignment TextAlign
    {
      get { return textAlign; }
      // Keeps the value in the backing field, which the getter returns, and splits it into the
      // appearance's horizontal and vertical options.
      set
      {
        textAlign = value;
        Appearance.TextOptions.HAlignment = AlignmentConverter.GetHAlignment(value);
        Appearance.TextOptions.VAlignment = AlignmentConverter.GetVAlignment(value);
      }
    }
    private ContentAlignment textAlign = ContentAlignment.MiddleLeft;

    /// <summary>
    /// Maps the column of a ContentAlignment to a horizontal alignment: left gives Near, centre
    /// gives Center and right gives Far. Any value outside the nine members gives Default.
    /// </summary>
    private HorzAlignment GetHAlignment(ContentAlignment contentAlignment)
    {
      switch (contentAlignment)
      {
        case ContentAlignment.TopLeft:
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.BottomLeft:
          return HorzAlignment.Near;
        case ContentAlignment.TopCenter:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.BottomCenter:
          return HorzAlignment.Center;
        case ContentAlignment.TopRight:
        case ContentAlignment.MiddleRight:
        case ContentAlignment.BottomRight:
          return HorzAlignment.Far;
        default:
          return HorzAlignment.Default;
      }
    }

    /// <summary>
    /// Maps the row to a vertical alignment: bottom gives Bottom, middle gives Center and top gives
    /// Top. Anything else gives Default.
    /// </summary>
    private VertAlignment GetVAlignment(ContentAlignment contentAlignment)
    {
      switch (contentAlignment)
      {
        case ContentAlignment.BottomLeft:
        case ContentAlignment.BottomCenter:
        case ContentAlignment.BottomRight:
          return VertAlignment.Bottom;
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.MiddleRight:
          return VertAlignment.Center;
        case ContentAlignment.TopLeft:
        case ContentAlignment.TopCenter:
        case ContentAlignment.TopRight:
          return VertAlignment.Top;
        default:
          return VertAlignment.Default;
      }
    }

    /// <summary>
    /// Rebuilds a ContentAlignment from the appearance. Near picks the left column, Far the right
    /// column, and every other horizontal value the centre column. Within a column, a Default or
    /// Center vertical value gives the middle row, Bottom gives the bottom row and anything else
    /// the top row, so Near with Top yields TopLeft.
    /// </summary>
    private ContentAlignment GetTextAlignment()
    {
      switch (Appearance.TextOptions.HAlignment)
      {
        case HorzAlignment.Near:
          switch (Appearance.TextOptions.VAlignment)
          {
            case VertAlignment.Default:
            case VertAlignment.Center:
              return ContentAlignment.MiddleLeft;
            case VertAlignment.Bottom:
              return ContentAlignment.BottomLeft;
            default:
              return ContentAlignment.TopLeft;
          }
        case HorzAlignment.Far:
          switch (Appearance.TextOptions.VAlignment)
          {
            case VertAlignment.Default:
            case VertAlignment.Center:
              return ContentAlignment.MiddleRight;
            case VertAlignment.Bottom:
              return ContentAlignment.BottomRight;
            default:
              return ContentAlignment.TopRight;
          }
        default:
          switch (Appearance.TextOptions.VAlignment)
          {
            case VertAlignment.Default:
            case VertAlignment.Center:
              return ContentAlignment.MiddleCenter;
            case VertAlignment.Bottom:
              return ContentAlignment.BottomCenter;
            default:
              return ContentAlignment.TopCenter;
          }
      }
    }

    #endregion

    public GBLabel()
    {
      // The height is set in every mode. The transparent background, centred text and auto-size
      // are skipped while Designer.DesignMode is true.
      Height = 20;
      if (!Designer.DesignMode)
      {
        BackColor = Color.Transparent;
        Appearance.TextOptions.VAlignment = VertAlignment.Center;
        AutoSize = true;
      }
    }

    /// <summary>
    /// Chains to the parameterless constructor so its defaults apply before the text and position
    /// are set.
    /// </summary>
    public GBLabel(string text, int x, int y) : this()
    {
      Text = text;
      Location = new Point(x, y);
    }
  }
}
