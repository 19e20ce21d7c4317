/*
 * Adds a hidden delete button to a DevExpress ButtonEdit, or to the repository item of a
 * BarEditItem, and switches button visibility with the editor value. While the value is null,
 * every button except the delete button is shown; once a value is set, only the delete button is
 * visible. Clicking it sets EditValue to null on whichever of the two editors is attached, which
 * shows the other buttons again. The delete button is recognised by its Tag text.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.ML;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ButtonEditAdorner : Component
    {
        private BarEditItem barEditItem;
        private ButtonEdit buttonEdit;

        [System.ComponentModel.DefaultValue(null)]
        public BarEditItem BarEditItem
        {
            get
            {
                return barEditItem;
            }
            set
            {
                // Hooks up only when the item really changes, outside design mode, and only if its
                // editor is a RepositoryItemButtonEdit.
                if (value != barEditItem)
                {

                    barEditItem = value;
                    if (!System.Windows.Forms.Designer.DesignMode)
                    {
                        RepositoryItemButtonEdit repositoryItemButtonEdit = barEditItem.Edit as RepositoryItemButtonEdit;
                        if (repositoryItemButtonEdit != null)
                        {
                            AddDeleteButton(repositoryItemButtonEdit);
                            barEditItem.EditValueChanged += barEditItem_EditValueChanged;
                        }
                    }
                }
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public ButtonEdit ButtonEdit
        {
            get
            {
                return buttonEdit;
            }
            set
            {
                if (value != buttonEdit)
                {
                    buttonEdit = value;
                    if (!System.Windows.Forms.Designer.DesignMode)
                    {
                        AddDeleteButton(buttonEdit.Properties);
                        buttonEdit.EditValueChanged += buttonEdit_EditValueChanged;
                    }
                }
            }
        }

        private void AddDeleteButton(RepositoryItemButtonEdit repositoryItemButtonEdit)
        {
            // The button starts hidden and stays hidden until the first EditValueChanged. Its Tag
            // marks it for the visibility handlers and for edit_ButtonClick.
            var deleteButton = new EditorButton(ButtonPredefines.Delete);
            deleteButton.IsLeft = false;
            deleteButton.Visible = false;
            deleteButton.Tag = "LöschenButton";
            deleteButton.ToolTip = ml.ml_string(4534, "Löscht den aktuellen Wert");
            repositoryItemButtonEdit.Buttons.Add(deleteButton);
            repositoryItemButtonEdit.ButtonClick += edit_ButtonClick;
        }

        private void buttonEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Example: an editor with an ellipsis button and the delete button shows only the
            // delete button while a value is set, and only the ellipsis after the value is
            // cleared.
            if (buttonEdit.EditValue == null)
            {
                foreach (EditorButton eb in buttonEdit.Properties.Buttons)
                    eb.Visible = (eb.Tag as string) != "LöschenButton";
            }
            else
            {
                foreach (EditorButton eb in buttonEdit.Properties.Buttons)
                    eb.Visible = (eb.Tag as string) == "LöschenButton";
            }
        }

        private void barEditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (barEditItem.EditValue == null)
            {
                foreach (EditorButton eb in ((RepositoryItemButtonEdit)barEditItem.Edit).Buttons)
                    eb.Visible = (eb.Tag as string) != "LöschenButton";
            }
            else
            {
                foreach (EditorButton eb in ((RepositoryItemButtonEdit)barEditItem.Edit).Buttons)
                    eb.Visible = (eb.Tag as string) == "LöschenButton";
            }
        }

        private void edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Other buttons of the editor also raise ButtonClick and are ignored here. If both
            // editors are attached, both are cleared.
            if (e.Button.Tag is string && (string)e.Button.Tag == "LöschenButton")
            {
                if (barEditItem != null)
                {
                    barEditItem.EditValue = null;
                }
                if (buttonEdit != null)
                {
                    buttonEdit.EditValue = null;
                }
            }
        }
    }
}
