/*
 * Selects the initial tab from the controller's ActiveView: Übersicht shows the overview group,
 * and any other view shows the Ansichten group.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using DevExpress.XtraLayout;

#endregion

internal class TabPageInitializer
{
    public TabPageInitializer(ManagementCockpitController controller, TabbedControlGroup tabbedControlGroup,
        LayoutControlGroup layoutGroupÜbersicht, LayoutControlGroup layoutGroupAnsichten)
    {
        tabbedControlGroup.SelectedTabPage = controller.ActiveView == ManagementCockpitController.View.Übersicht
            ? layoutGroupÜbersicht
            : layoutGroupAnsichten;
    }
}
