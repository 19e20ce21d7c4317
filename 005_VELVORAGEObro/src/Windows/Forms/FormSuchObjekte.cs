/*
 * Shows the given search objects in a sortable, checkable list and hands back the ones left
 * checked. The constructor fills the list through SuchObjekte.ProcessSuchObjekte, which reports
 * each object together with its check state. ResultArray reads the checked items afterwards. Both
 * buttons just close the form, and the DialogResult set on each button tells the caller which one
 * was used.
 */
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.GEObüro.Suche.Data;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormSuchObjekte : ModalForm
    {
        private Controls.GBLabel label1;
        private Controls.GBSortableListbox checkedList;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private GBPanel panel1;
        private Core.Forms.Controls.GBButton btnAbbruch;
        private Core.Forms.Controls.GBButton gbButtonOk;
        private GBPanel panel2;
        private SuchObjekt[] ausgewählteItems;

        public FormSuchObjekte(SuchObjekt[] arr)
        {
            InitializeComponent();
            ausgewählteItems = arr;           
            checkedList.Liste.Items.Clear();

            // The callback decides each entry's initial check state, so the list shows exactly the
            // objects and flags that ProcessSuchObjekte reports.
            SuchObjekte.ProcessSuchObjekte(ausgewählteItems, (suchObjekt, check) =>
            {
                checkedList.Liste.Items.Add(suchObjekt, check);
            });
        }

        public SuchObjekt[] ResultArray
        {
            get {
              // The array is sized to the checked count and keeps list order; with five entries
              // where the second and fourth are checked, it holds those two in that order.
              SuchObjekt[] arr = new SuchObjekt[checkedList.Liste.CheckedItems.Count];
              for (int i = 0; i < checkedList.Liste.CheckedItems.Count; i++)
                  arr[i] = (SuchObjekt)checkedList.Liste.CheckedItems[i];
                return arr;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSuchObjekte));
            this.panel1 = new GBPanel();
            this.label1 = new Controls.GBLabel();
            this.panel2 = new GBPanel();
            this.gbButtonOk = new Core.Forms.Controls.GBButton();
            this.btnAbbruch = new Core.Forms.Controls.GBButton();
            this.checkedList = new Controls.GBSortableListbox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbButtonOk);
            this.panel2.Controls.Add(this.btnAbbruch);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // gbButtonOk
            // 
            resources.ApplyResources(this.gbButtonOk, "gbButtonOk");
            this.gbButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gbButtonOk.Name = "gbButtonOk";
            this.gbButtonOk.Click += new System.EventHandler(this.gbButtonOk_Click);
            // 
            // btnAbbruch
            // 
            resources.ApplyResources(this.btnAbbruch, "btnAbbruch");
            this.btnAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbruch.Name = "btnAbbruch";
            this.btnAbbruch.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // checkedList
            // 
            resources.ApplyResources(this.checkedList, "checkedList");
            this.checkedList.Name = "checkedList";
            // 
            // FormSuchObjekte
            // 
            this.AcceptButton = this.gbButtonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnAbbruch;
            this.Controls.Add(this.checkedList);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormSuchObjekte";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void btnSchliessen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void gbButtonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
