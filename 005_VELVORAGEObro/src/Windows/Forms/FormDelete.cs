/*
 * Shows a fixed-size dialog listing the relations that keep an object from being deleted. The
 * constructor stores the deletion descriptor, lists its blocking relations, and titles the window
 * with the element type and its display text. The button only closes the dialog.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class FormDelete : ModalForm 
    {
        GBControl.DelObjekt _delObj = null;

        public FormDelete(GBControl.DelObjekt delObj)
        {
            InitializeComponent();
            // Must be set before listRelations, which reads _delObj.
            _delObj = delObj;
            listRelations();
            GBComboBox cb = GBComboBox.CreateComboBox(delObj.ElementTyp, delObj.ElementID);
            this.Text = delObj.ElementTyp + " " + cb.Text;
            toolTip1.SetToolTip(picBoxNo, ml.ml_string(2720, "Das Löschen des Objekts mit allen Beziehungen ist nicht möglich!"));
        }           
        
        private void listRelations()
        {
            foreach (GBControl.Relation rel in _delObj.ForeignRelations)
            {
                // Deletable relations are skipped, so only blocking ones appear in the list box.
                if (rel.Deletable)
                    continue;
                listBoxRel.Items.Add(rel);
            }
        }

        private void gbButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

 
    }


}
