/*
 * Gives every GridView on a form an ActivateStandardConfig property; setting it true applies fixed
 * editing, layout and navigation options to that view.
 */
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.XtraGrid;

[ProvideProperty("ActivateStandardConfig", typeof(GridView))]
public class OptionsGridViewExtender : Component, IExtenderProvider
{
    [DefaultValue (false)]
    public bool GetActivateStandardConfig(GridView view)
    {
        // No applied state is stored, so reading back always yields false, matching the declared
        // default.
        return false;
    }
    
    public void SetActivateStandardConfig(GridView view, bool activate)
    {
        // Passing false changes nothing and does not undo options applied earlier.
        if (activate)
        {
            view.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            view.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            view.OptionsView.ColumnAutoWidth = false;
            view.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsDetail.AllowExpandEmptyDetails = true;
            view.OptionsNavigation.AutoFocusNewRow = true;
        }
    }


    public bool CanExtend(object extendee)
    {
        // Only GridView instances receive the property.
        return extendee is GridView;
    }
}
