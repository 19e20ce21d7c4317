/*
 * Keeps the AnsichtenController's ActiveDescription in step with where the execute button sits.
 * Whenever the button gets a new parent, the parent's caption is turned into a name and matched
 * against the scope's management descriptions.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;
using Models;

#endregion

internal partial class ManagementDescriptionButtonInitializer
{
    private readonly Control buttonExecute;
    private readonly AnsichtenController controller;
    private readonly AnsichtenDrillSourceCaptionStorage drillSourceCaptionStorage;

    public ManagementDescriptionButtonInitializer(AnsichtenController controller,
        AnsichtenDrillSourceCaptionStorage drillSourceCaptionStorage, Control buttonExecute)
    {
        this.controller = controller;
        this.drillSourceCaptionStorage = drillSourceCaptionStorage;
        this.buttonExecute = buttonExecute;
        this.buttonExecute.ParentChanged += buttonExecute_ParentChanged;
    }

    private void buttonExecute_ParentChanged(object sender, EventArgs e)
    {
        // A null parent, meaning the button was taken out of its container, clears
        // ActiveDescription; a parent whose name matches no description also yields null.
        controller.ActiveDescription = buttonExecute.Parent != null ? GetDescription(buttonExecute.Parent) : null;
    }

    private IManagementDescription GetDescription(Control control)
    {
        var name = GetName(control);
        // Linear scan: the first description whose Name equals the name exactly, compared
        // case-sensitively, wins.
        foreach (var description in controller.Scope.GetManagementDescriptions())
            if (description.Name == name)
                return description;
        return null;
    }

    /// <summary>
    /// The data source of the chart whose caption the control shows; a caption that names no
    /// chart is taken as the name itself.
    /// </summary>
    private string GetName(Control control)
    {
        var caption = control.Text ?? string.Empty;
        return drillSourceCaptionStorage.GetDataSourceName(caption) ?? caption;
    }
}
