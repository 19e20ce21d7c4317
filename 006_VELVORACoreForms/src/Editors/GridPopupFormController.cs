/*
 * Helpers that reach into DevExpress popup forms by control name, type or position to find the
 * owning edit, the find box and the layout control, and to hide or replace their clear buttons.
 * The static methods work on an IPopupControl; the instance methods start from a control on a
 * popup form or from the edit.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Extensions;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.ComponentModel;
using static VELVORA.Core.Forms.Views.WaitView;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Wendet einige Anpassungen auf die Popup-Forms für die entsprechende Edits.
    /// 
    /// Wird beim Form.Load oder wenn ein Edit geladen wird aufgerufen.
    /// 
    /// Konsolidiert die <see cref="EditorWrapperControl"/> und <see cref="DefaultLookUpEditConfigurator"/>.
    /// </summary>
    public class GridPopupFormController
    {
        /// <summary>
        /// Throws InvalidCastException if the control's form is not a CustomBlogGridPopupForm.
        /// </summary>
        public CustomBlogGridPopupForm GetPopupSearchLookUpEditForm(Control editOnForm) =>
            (CustomBlogGridPopupForm)editOnForm.FindForm();

        public GridLookUpEditBase GetSearchLookUpEditFromForm(Control controlOnForm) =>
            GetPopupSearchLookUpEditForm(controlOnForm).OwnerEdit;

        public static void HideClearButton(IPopupControl popupControl)
        {
            LayoutControl layoutControl = GetMainLayoutControl(popupControl);

            // Expects a layout item named "lciClear"; if it is missing, lci is null and setting
            // Visibility throws.
            var lci = (LayoutControlItem)layoutControl.Items.FindByName("lciClear");
            lci.Visibility = LayoutVisibility.Never;
        }
        public static void AddClearToButtonEdit(IPopupControl popupControl)
        {
            LayoutControl layoutControl = GetMainLayoutControl(popupControl);
            ButtonEdit edit = GetSearchButtonEditFrom(layoutControl);
            // All existing buttons on the "teFind" box are removed before the single delete button
            // is added.
            ClearButtonsOn(edit);
            AddClearButtonTo(edit);
        }

        /// <summary>
        /// Relies on a fixed position in the popup's child controls; returns null if no
        /// LayoutControl is there.
        /// </summary>
        private static LayoutControl GetMainLayoutControl(IPopupControl popupControl) => 
            popupControl.PopupWindow.Controls[3].Controls[0] as LayoutControl;

        private static void ClearButtonsOn(ButtonEdit buttonEdit) => buttonEdit.Properties.Buttons.Clear();
        private static void AddClearButtonTo(ButtonEdit buttonEdit)
        {
            var clearButton = new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete);
            buttonEdit.Properties.Buttons.Add(clearButton);
            // Only the added delete button clears the value; clicks on other buttons pass through.
            buttonEdit.ButtonClick += (object sender, ButtonPressedEventArgs e) => {
                if (e.Button == clearButton)
                {
                    ((ButtonEdit)sender).EditValue = null;
                }
            };
        }

        private static ButtonEdit GetSearchButtonEditFrom(LayoutControl layoutControl) =>
            (ButtonEdit)layoutControl.Controls["teFind"];

        public TextEdit GetFindEdit(PopupSearchLookUpEditForm form)
        {
            return GetSearchEditLookUpPopup(form)?.FindTextBox;
        }

        

        /// <summary>
        /// First throws when the form has no SearchEditLookUpPopup; a null form gives null.
        /// </summary>
        private static SearchEditLookUpPopup GetSearchEditLookUpPopup(PopupSearchLookUpEditForm form) =>
            form?.Controls.OfType<SearchEditLookUpPopup>().First();


        public LayoutControl FindLayoutControl(GridLookUpEditBase edit)
        {
            var form = edit.GetPopupEditForm();
            // The layout control is taken to be the parent of the "btFind" button; if the button
            // is missing, reading Parent throws.
            return (LayoutControl)((SimpleButton)FindControl(form, "btFind")).Parent;
        }

        private Control FindControl(XtraForm form, string name)
        {
            return form.Controls.Find(name, true).FirstOrDefault();
        }

        
    }
}
