/*
 * Opens the dashboard designer as a modal dialog whenever the AnsichtenController raises
 * ShowEditor. The dialog is a DashboardEdit built over a DashboardEditorController for the event's
 * dashboard and the controller's Scope.
 */
using System.Windows.Forms;
using VELVORA.GEObüro.ManagementCockpit.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region


#endregion

using ML;

internal class DesignerInitializer
{
    private readonly AnsichtenController controller;
    private readonly Form ownerForm;

    public DesignerInitializer(AnsichtenController controller, Form ownerForm)
    {
        this.ownerForm = ownerForm;
        this.controller = controller;
        this.controller.ShowEditor += controller_ShowEditor;
    }

    private void controller_ShowEditor(object sender, DashboardEventArgs e)
    {
        using (var frm = new DashboardEdit(new DashboardEditorController(e.Dashboard, controller.Scope)))
        {
            frm.Owner = ownerForm;
            frm.Icon = ownerForm.Icon;
            frm.Text = string.Format(ml.ml_string(4600, "Management-Cockpit (Designer) - {0}"), e.Dashboard.Name);
            // ShowDialog blocks until the designer closes, so the ShowEditor raise does not return
            // before then; the using block disposes the form afterwards.
            frm.ShowDialog();
        }
    }
}
