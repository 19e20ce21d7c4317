/*
 * Ties one view to one tab page in both directions: when the controller's ActiveView switches to
 * that view, the page is selected, and when the page is selected, ActiveView is set to the view.
 * Other views and pages are ignored.
 */
using DevExpress.XtraLayout;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region


#endregion

internal class TabPageChangedInitializer
{
    public TabPageChangedInitializer(ManagementCockpitController controller, TabbedControlGroup tabbedControlGroup,
        LayoutGroup layoutGroup, ManagementCockpitController.View view)
    {
        controller.ActiveViewChanged += (_, args) =>
        {
            if (args.ActiveView == view) tabbedControlGroup.SelectedTabPage = layoutGroup;
        };

        tabbedControlGroup.SelectedPageChanged += (_, _) =>
        {
            if (tabbedControlGroup.SelectedTabPage == layoutGroup) controller.ActiveView = view;
        };
    }
}
