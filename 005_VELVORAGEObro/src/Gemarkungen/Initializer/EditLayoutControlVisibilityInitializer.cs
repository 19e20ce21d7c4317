using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    /// <summary>
    /// This class manage the visibility of two control. In general a LookUpEdit and a ButtonEdit 
    /// that are both on the same position in a LayoutControl, but not visible at the same time.
    /// This is created for the Gemarkung Location selector because in some scenarios a LookupEdit must be used 
    /// but in others a ButtonEdit must be used.
    /// </summary>
    class EditLayoutControlVisibilityInitializer
    {
        /// <summary>
        /// Pairs are ordered, and the order matters: clearing one lookup also switches every later
        /// pair, and choosing the combo on one button edit also switches every earlier pair.
        /// </summary>
        readonly KeyValuePair<LookUpEdit, ButtonEdit>[] controls;

        public EditLayoutControlVisibilityInitializer(params KeyValuePair<LookUpEdit, ButtonEdit>[] controls)
        {
            this.controls = controls;
            AddEvents();
        }

        private void AddEvents()
        {
            foreach (var kvp in controls)
            {
                kvp.Key.ButtonClick += Properties_ButtonClick;
                kvp.Value.ButtonClick += Properties_ButtonClick;
            }
        }

        /// <summary>
        /// Walks from the last pair back to the clicked button edit, so that pair and all pairs
        /// before it show their lookups again.
        /// </summary>
        private void ShowLookUpEdits(ButtonEdit edit)
        {
            bool show = false;
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                var kvp = controls[i];
                if (edit == kvp.Value)
                {
                    show = true;
                }
                if (show)
                {
                    SetVisible(kvp.Key, true);
                    SetVisible(kvp.Value, false);
                }
            }
        }

        /// <summary>
        /// Walks from the first pair forward; once the clicked lookup is reached, it and every
        /// later pair switch to their button edits.
        /// </summary>
        private void ShowButtonEdits(LookUpEdit edit)
        {
            bool show = false;
            for (int i = 0; i < controls.Length; i++)
            {
                var kvp = controls[i];
                if (edit == kvp.Key)
                {
                    show = true;
                }
                if (show)
                {
                    SetVisible(kvp.Key, false);
                    SetVisible(kvp.Value, true);
                }
            }
        }

        private void SetVisible(Control control, bool visible)
        {
            // Both casts assume the control sits directly in a LayoutControl and has a layout
            // item; otherwise this throws.
            var layoutControl = (DevExpress.XtraLayout.LayoutControl)control.Parent;
            var baseLayoutItem = (DevExpress.XtraLayout.BaseLayoutItem)layoutControl.GetItemByControl(control);
            baseLayoutItem.Visibility = visible ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The sender cast only holds if Delete buttons are clicked on lookups and Combo
            // buttons on button edits; other button kinds are ignored.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                ShowButtonEdits((LookUpEdit)sender);
            }
            else if (e.Button.Kind == ButtonPredefines.Combo)
            {
                ShowLookUpEdits((ButtonEdit)sender);
            }
        }
    }
}
