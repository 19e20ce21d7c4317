namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
  partial class AbrechnungsartDetailForm
  {
    private System.ComponentModel.IContainer components = null;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsartDetailForm));
      this.artikelDetailControl = new VELVORA.GEObüro.Abrechnungsmodule.Forms.AbrechnungsartDetailControl();
      this.panel4 = new VELVORA.Core.Forms.GBPanel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.buttonOk = new VELVORA.Core.Forms.Controls.GBButton();
      this.buttonCancel = new VELVORA.Core.Forms.Controls.GBButton();
      this.buttonAccept = new VELVORA.Core.Forms.Controls.GBButton();
      this.buttonSaveFormat = new DevExpress.XtraEditors.SimpleButton();
      this.focusManager = new VELVORA.Core.Forms.FocusedControlManager();
      ((System.ComponentModel.ISupportInitialize)(this.panel4)).BeginInit();
      this.panel4.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // artikelDetailControl
      // 
      this.artikelDetailControl.AbrechnungsartAdded = false;
      resources.ApplyResources(this.artikelDetailControl, "artikelDetailControl");
      this.artikelDetailControl.Name = "artikelDetailControl";
      this.artikelDetailControl.CurrentFormatChanged += new System.EventHandler(this.artikelDetailControl_SelectedAbrechnungChanged);
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.tableLayoutPanel2);
      resources.ApplyResources(this.panel4, "panel4");
      this.panel4.Name = "panel4";
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.buttonSaveFormat, 0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // tableLayoutPanel3
      // 
      resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
      this.tableLayoutPanel3.Controls.Add(this.buttonOk, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.buttonCancel, 1, 0);
      this.tableLayoutPanel3.Controls.Add(this.buttonAccept, 2, 0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      // 
      // buttonOk
      // 
      resources.ApplyResources(this.buttonOk, "buttonOk");
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.UseVisualStyleBackColor = false;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonAccept
      // 
      resources.ApplyResources(this.buttonAccept, "buttonAccept");
      this.buttonAccept.Name = "buttonAccept";
      this.buttonAccept.UseVisualStyleBackColor = true;
      this.buttonAccept.Click += new System.EventHandler(this.buttonÜbernehmen_Click);
      // 
      // buttonSaveFormat
      // 
      resources.ApplyResources(this.buttonSaveFormat, "buttonSaveFormat");
      this.buttonSaveFormat.Name = "buttonSaveFormat";
      this.buttonSaveFormat.Click += new System.EventHandler(this.buttonSaveFormat_Click);
      // 
      // focusManager
      // 
      this.focusManager.ControlToMonitor = this.artikelDetailControl;
      // 
      // AbrechnungsartDetailForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.artikelDetailControl);
      this.Controls.Add(this.panel4);
      this.MaximizeBox = true;
      this.Name = "AbrechnungsartDetailForm";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AbrechnungsartDetailForm_FormClosed);
      ((System.ComponentModel.ISupportInitialize)(this.panel4)).EndInit();
      this.panel4.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private VELVORA.GEObüro.Abrechnungsmodule.Forms.AbrechnungsartDetailControl artikelDetailControl;
    private VELVORA.Core.Forms.GBPanel panel4;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private VELVORA.Core.Forms.Controls.GBButton buttonCancel;
    private VELVORA.Core.Forms.Controls.GBButton buttonOk;
    private DevExpress.XtraEditors.SimpleButton buttonSaveFormat;
    private VELVORA.Core.Forms.FocusedControlManager focusManager;
    private VELVORA.Core.Forms.Controls.GBButton buttonAccept;
  }
}
