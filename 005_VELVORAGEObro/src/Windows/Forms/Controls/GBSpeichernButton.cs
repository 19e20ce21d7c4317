/*
 * A save button that sets its own localized caption and icon the first time it is created at
 * runtime. It then enables itself only when the enclosing detail form's object control has an
 * allowed save right.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using VELVORA.Core.Forms.Controls;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zusammenfassung für GBSpeichernButton.
	/// </summary>
  public class GBSpeichernButton : GBButton
  {
    /// <summary>
    /// Makes the setup run once, even if OnCreateControl is raised again.
    /// </summary>
    private bool isCreateControl = false;

    public GBSpeichernButton()
    {

    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      if(System.Windows.Forms.Designer.DesignMode)
        return;

      if(isCreateControl)
        return;

      isCreateControl = true;

      this.Text = GEObüro.ML.ml.ml_string(1, "Speichern");
      this.TextAlign = ContentAlignment.MiddleCenter;
      this.Image = Icons16.Save_16x16;

      this.setRecht();
    }

    private void setRecht()
    {
      FormDetail form = this.FindForm() as FormDetail;
      // Outside a FormDetail, the Enabled state is left as it was.
      if(form != null)
      {
        Data.GBZugriffsrecht zrecht = GEObüroMain.getZugriffsRecht(form.ObjektControl.Name, true);

        // A missing right or a missing save entry disables the button.
        if(zrecht != null && zrecht.Speichern != null && zrecht.Speichern.Erlaubt == true)
        {
          this.Enabled = true;
        }
        else
        {
          this.Enabled = false;
        }
      }
    }
  }
}
