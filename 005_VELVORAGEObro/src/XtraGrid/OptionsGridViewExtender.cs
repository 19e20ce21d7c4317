/*
 * Adds a designer property, ActivateStandardConfig, to every GridView; setting it to true applies
 * a fixed set of grid options in one step.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace VELVORA.GEObüro.XtraGrid
{
    [ProvideProperty("ActivateStandardConfig", typeof(GridView))]
    public class OptionsGridViewExtender : Component, IExtenderProvider
    {
        [DefaultValue(false)]
        public bool GetActivateStandardConfig(GridView view)
        {
            // Always returns false, which matches the default value, so the designer never holds
            // true.
            return false;
        }

        public void SetActivateStandardConfig(GridView view, bool activate)
        {
            // Passing false leaves the options as they are and does not undo an earlier true.
            if (activate)
            {
                view.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
                view.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
                view.OptionsView.ColumnAutoWidth = false;
                view.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
                view.OptionsView.ShowGroupPanel = false;
                view.OptionsDetail.AllowExpandEmptyDetails = true;
                view.OptionsNavigation.AutoFocusNewRow = true;
            }
        }

        public bool CanExtend(object extendee)
        {
            return extendee is GridView;
        }
    }
}
