/*
 * Binds a lookup editor to the controller's Honorartafeln by name. Name is both the shown and the
 * stored value, and the controller resolves it within the selected Leistung.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Initializer
{
	public class HonorartafelSelectionInitializer
    {
        internal HonorartafelSelectionInitializer(LookUpEdit lookUpEditHonorartafel, HonorartafelController controller)
        {
            lookUpEditHonorartafel.Properties.Columns.Add(new LookUpColumnInfo("Name"));
            lookUpEditHonorartafel.Properties.DisplayMember = "Name";
            lookUpEditHonorartafel.Properties.ValueMember = "Name";

            // The binding pushes the controller's name into the editor, and EditValueChanged sends
            // the user's choice back.
            lookUpEditHonorartafel.DataBindings.Add("EditValue", controller, "SelectedHonorartafelName");
            lookUpEditHonorartafel.EditValueChanged += (sender, e) =>
            {
                // An EditValue that is not a string becomes null, which leaves the selection
                // unchanged.
                controller.SelectedHonorartafelName = lookUpEditHonorartafel.EditValue as string;
            };
            controller.HonorartafelnChanged += (sender, e) =>
            {
                lookUpEditHonorartafel.Properties.DataSource = controller.Honorartafeln;
                lookUpEditHonorartafel.Refresh();
            };
        }
    }
}
