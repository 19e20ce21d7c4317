/*
 * Modal dialog that shows a description text above a checked list, with OK and Cancel buttons. The
 * caller fills the list through AddItem or Items, sets Description and optionally ListIsSorted,
 * and shows the dialog. Afterwards it reads CheckedItems to learn which entries are ticked.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro
{
    public class FormCheckedListBox : ModalForm
    {
        private IContainer components;
        private SimpleButton buttonOK;
        private SimpleButton buttonAbbruch;
        private GBPanel panelDescription;
        private GBPanel panelButtons;
        private CheckedListBox checkedListBox;
        private GBLabel labelDescription;

        /// <summary>
        /// Returns the list box's own item collection, so any addition or removal shows in the
        /// dialog at once.
        /// </summary>
        public IList Items
        {
            get
            {
                return checkedListBox.Items;
            }
        }

        public IEnumerable CheckedItems
        {
            get
            {
                return checkedListBox.CheckedItems;
            }
        }

        public bool ListIsSorted
        {
            get
            {
                return checkedListBox.Sorted;
            }
            set
            {
                checkedListBox.Sorted = value;
            }
        }

        public string Description
        {
            get
            {
                return labelDescription.Text;
            }
            set
            {
                labelDescription.Text = value;
            }
        }

        public FormCheckedListBox()
        {
            InitializeComponent();
            // Each button gets a DialogResult, so a click closes the modal dialog with that result
            // and no click handlers are needed.
            buttonOK.DialogResult = DialogResult.OK;
            buttonAbbruch.DialogResult = DialogResult.Cancel;
            this.Text = ml.ml_string(1248, "GEObüro-Einstellungen");
        }

        public void AddItem(object item, bool isChecked)
        {
            checkedListBox.Items.Add(item, isChecked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout comes from resources. CheckOnClick lets a single click toggle a box, and Enter
        /// and Escape are bound to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormCheckedListBox));
            this.buttonOK = new SimpleButton();
            this.buttonAbbruch = new SimpleButton();
            this.panelDescription = new GBPanel();
            this.labelDescription = new GBLabel();
            this.panelButtons = new GBPanel();
            this.checkedListBox = new CheckedListBox();
            ((ISupportInitialize)this.panelDescription).BeginInit();
            this.panelDescription.SuspendLayout();
            ((ISupportInitialize)this.panelButtons).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonAbbruch
            // 
            resources.ApplyResources(this.buttonAbbruch, "buttonAbbruch");
            this.buttonAbbruch.DialogResult = DialogResult.Cancel;
            this.buttonAbbruch.Name = "buttonAbbruch";
            // 
            // panelDescription
            // 
            this.panelDescription.Controls.Add(this.labelDescription);
            resources.ApplyResources(this.panelDescription, "panelDescription");
            this.panelDescription.Name = "panelDescription";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.AutoEllipsis = true;
            this.labelDescription.Name = "labelDescription";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonAbbruch);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // checkedListBox
            // 
            this.checkedListBox.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBox, "checkedListBox");
            this.checkedListBox.FormattingEnabled = true;
            this.checkedListBox.Name = "checkedListBox";
            // 
            // FormCheckedListBox
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonAbbruch;
            this.Controls.Add(this.checkedListBox);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelDescription);
            this.Name = "FormCheckedListBox";
            ((ISupportInitialize)this.panelDescription).EndInit();
            this.panelDescription.ResumeLayout(false);
            ((ISupportInitialize)this.panelButtons).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
