/*
 * Modal dialog for picking a coordinate system from the converter's list and, when the user
 * confirms, exposing the chosen entry's Name through KoordinatenSystem. The combo box shows each
 * entry's Beschreibung and keeps its Name as the value. Settings saves the combo text along with
 * the base settings so that a later Settings assignment can restore it.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormKoordinatentransformation : ModalForm
    {
        private IContainer components;
        private Controls.GBLabel label1;
        private ComboBox comboBox1;
        private GBButton button1;
        private GBButton gbButton1;

        public override object Settings
        {
            get
            {
                // Packs the values into a two-element array: index 0 holds the base settings and
                // index 1 holds the combo text. The setter reads back this same layout.
                return new object[] {
                base.Settings,
                    comboBox1.Text
                };
            }
            set
            {
                // Expects the array the getter produced, so values[0] and values[1] must exist.
                var values = value as object[];
                base.Settings = values[0];
                comboBox1.Text = values[1].ToString();
            }
        }

        public string KoordinatenSystem { get; private set; }

        public FormKoordinatentransformation()
        {
            InitializeComponent();

            comboBox1.DisplayMember = nameof(Parameter.GEObüroEinstellungen.TrafoKoordinatensystemConverter.Koordinatensystem.Beschreibung);
            comboBox1.ValueMember = nameof(Parameter.GEObüroEinstellungen.TrafoKoordinatensystemConverter.Koordinatensystem.Name);
            // Limits the open list to about 15 rows before it scrolls; for example, an ItemHeight
            // of 13 gives 195 pixels.
            comboBox1.DropDownHeight = 15 * comboBox1.ItemHeight;
            // DisplayMember and ValueMember are already set when DataSource is assigned.
            comboBox1.DataSource = new Parameter.GEObüroEinstellungen.TrafoKoordinatensystemConverter().KoordinatensystemListe;
            // Typing appends the rest of the first list item that matches.
            comboBox1.AutoCompleteMode = AutoCompleteMode.Append;
            comboBox1.AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With nothing selected the dialog stays open and KoordinatenSystem keeps its previous
            // value.
            if (comboBox1.SelectedItem == null)
                return;

            var eintrag = (Parameter.GEObüroEinstellungen.TrafoKoordinatensystemConverter.Koordinatensystem)comboBox1.SelectedItem;
            KoordinatenSystem = eintrag.Name;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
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
        /// gbButton1 is registered as CancelButton, so pressing Escape also ends the dialog with
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKoordinatentransformation));
            label1 = new Controls.GBLabel();
            comboBox1 = new ComboBox();
            button1 = new GBButton();
            gbButton1 = new GBButton();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, nameof(label1));
            label1.Name = nameof(label1);
            // 
            // comboBox1
            // 
            resources.ApplyResources(comboBox1, nameof(comboBox1));
            comboBox1.FormattingEnabled = true;
            comboBox1.Name = nameof(comboBox1);
            // 
            // button1
            // 
            resources.ApplyResources(button1, nameof(button1));
            button1.Name = nameof(button1);
            button1.Click += new EventHandler(button1_Click);
            // 
            // gbButton1
            // 
            resources.ApplyResources(gbButton1, nameof(gbButton1));
            gbButton1.DialogResult = DialogResult.Cancel;
            gbButton1.Name = nameof(gbButton1);
            // 
            // FormKoordinatentransformation
            // 
            CancelButton = gbButton1;
            resources.ApplyResources(this, "$this");
            Controls.Add(gbButton1);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(comboBox1);
            Name = nameof(FormKoordinatentransformation);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
