/*
 * Dialog that lists computer names in a list box. SetComputer replaces the whole list, and the one
 * close button responds to clicks, Enter and Escape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro
{
    public class ListComputerForm : Form
    {
        private GBButton gbButtonSchliessen;
        private ListBox listBoxComputer;
        private Container components;

        public ListComputerForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ListComputerForm));
            this.gbButtonSchliessen = new GBButton();
            this.listBoxComputer = new ListBox();
            this.SuspendLayout();
            // 
            // gbButtonSchliessen
            // 
            resources.ApplyResources(this.gbButtonSchliessen, "gbButtonSchliessen");
            this.gbButtonSchliessen.DialogResult = DialogResult.Cancel;
            this.gbButtonSchliessen.Name = "gbButtonSchliessen";
            this.gbButtonSchliessen.Click += new EventHandler(this.gbButtonSchliessen_Click);
            // 
            // listBoxComputer
            // 
            resources.ApplyResources(this.listBoxComputer, "listBoxComputer");
            this.listBoxComputer.Name = "listBoxComputer";
            // 
            // ListComputerForm
            // 
            this.AcceptButton = this.gbButtonSchliessen;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.gbButtonSchliessen;
            this.Controls.Add(this.listBoxComputer);
            this.Controls.Add(this.gbButtonSchliessen);
            this.Name = "ListComputerForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clears the list before adding, so repeated calls show only the latest array, in its
        /// given order.
        /// </summary>
        public void SetComputer(string[] computer)
        {
            listBoxComputer.Items.Clear();
            listBoxComputer.Items.AddRange(computer);
        }

        private void gbButtonSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
