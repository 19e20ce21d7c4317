/*
 * Lists appointments from GBTermin by subject, ordered by subject and then ID, so equal subjects
 * keep a fixed order.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBComboBoxTermin : GBComboBox
  {
    public GBComboBoxTermin()
    {
      if (Designer.DesignMode) return;
      what = "ID, Betreff AS Name";
      from = "GBTermin";
      _order = "Betreff, ID";
    }
  }
}
