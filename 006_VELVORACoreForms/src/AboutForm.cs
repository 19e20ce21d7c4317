using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Reflection;
using DevExpress.XtraEditors;
using MultiLang;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class AboutForm : VELVORAForm
    {
        protected LabelControl Programm; // [DevExpress.XtraEditors.LabelControl]
        protected GBButton button1; // [VELVORA.Core.Forms.Controls.GBButton]
        private System.ComponentModel.IContainer components;

        public AboutForm()
        {
            InitializeComponent();
            // Init reads the entry assembly, so it is hooked up only at run time and never inside
            // the designer.
            if (!System.Windows.Forms.Designer.DesignMode)
                Load += AboutForm_Load_Init;
        }

        private void AboutForm_Load_Init(object sender, EventArgs e)
        {
            // The handler detaches itself, so Init runs only once per subscription even if Load is
            // raised again.
            Load -= AboutForm_Load_Init;
            Init();
        }

        private void Init()
        {
            this.Text = string.Format(ml.ml_string(886, "über {0}"), Application.ProductName);
            var revision = "0";
            var ExecutingAssembly = Assembly.GetEntryAssembly();
            var versionInfo = FileVersionInfo.GetVersionInfo(ExecutingAssembly.Location);
            var attributes = ExecutingAssembly.GetCustomAttributes(typeof(RevisionAttribute), false);
            if (attributes.Length > 0)
            {
                // Only the first attribute found is used.
                revision = ((RevisionAttribute)attributes[0]).Value;
            }
            Programm.Text = GetInfo(revision, versionInfo);
            CancelButton = button1;
        }

        protected virtual string GetInfo(string revision, FileVersionInfo versionInfo)
        {
            return GetProduktInfo(revision)
                 + Environment.NewLine + versionInfo.LegalCopyright;
        }

        protected virtual string GetProduktInfo(string revision)
        {
            return Application.ProductName + " Version " + Application.ProductVersion + " (" + revision + ")";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.Programm = new DevExpress.XtraEditors.LabelControl();
            this.button1 = new VELVORA.Core.Forms.Controls.GBButton();
            this.SuspendLayout();
            // 
            // Programm
            // 
            resources.ApplyResources(this.Programm, "Programm");
            this.Programm.Name = "Programm";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Programm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
    }
}
