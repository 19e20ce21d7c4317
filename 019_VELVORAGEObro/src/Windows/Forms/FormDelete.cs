/*
 * Shows a modal dialog for a delete request. The constructor stores the delete object, lists its
 * foreign relations that cannot be deleted, and titles the window with the element type plus the
 * text of a combo box built for that element. The button only closes the dialog.
 */
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class FormDelete : Core.Forms.ModalForm
    {
        public FormDelete(GBControl.DelObjekt delObj)
        {
            InitializeComponent();
            _delObj = delObj;
            // listRelations reads _delObj, so the assignment above must come first.
            listRelations();
            var box = GBComboBox.CreateComboBox(delObj.ElementTyp, delObj.ElementID);
            this.Text = delObj.ElementTyp + " " + box.Text;

            toolTip1.SetToolTip(picBoxNo, ml.ml_string(2720, "Das Löschen des Objekts mit allen Beziehungen ist nicht möglich!"));
        }
        private void listRelations()
        {
            foreach (GBControl.Relation r in _delObj.ForeignRelations)
            {
                // Deletable relations are skipped, so the list shows only the relations that block
                // deletion.
                if (!r.Deletable)
                {
                    this.listBoxRel.Items.Add(r);
                }
            }
        }
       

        private void gbButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
