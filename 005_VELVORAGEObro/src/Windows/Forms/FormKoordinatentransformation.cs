/*
 * Lets the user pick a coordinate system from the list supplied by
 * TrafoKoordinatensystemConverter. Confirming stores the chosen system's Name in KoordinatenSystem
 * and closes with OK, while the cancel button closes with Cancel. Settings stores the base
 * settings together with the combo box text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class FormKoordinatentransformation : VELVORA.Core.Forms.ModalForm
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label1;
    private System.Windows.Forms.ComboBox comboBox1;
    private VELVORA.Core.Forms.Controls.GBButton button1;
    private VELVORA.Core.Forms.Controls.GBButton gbButton1;

    /// <summary>
    /// The setter expects the two-element array the getter returns: the base settings at index 0
    /// and the combo box text at index 1.
    /// </summary>
    public override object Settings
    {
      set
      {
        var o = value as object[];
        base.Settings = o[0];
        comboBox1.Text = o[1].ToString();
      }
      get { return new object[] { base.Settings, comboBox1.Text }; }
    }

    public string KoordinatenSystem { get; private set; }

    public FormKoordinatentransformation()
    {
      InitializeComponent();
      // Display and value members are set before the data source, so the list shows each system's
      // Beschreibung from the start.
      comboBox1.DisplayMember = "Beschreibung";
      comboBox1.ValueMember = "Name";

      // The dropdown is tall enough for 15 items.
      comboBox1.DropDownHeight = 15 * comboBox1.ItemHeight;
      comboBox1.DataSource = new TrafoKoordinatensystemConverter().KoordinatensystemListe;
      comboBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
      comboBox1.AutoCompleteSource = AutoCompleteSource.ListItems;
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
      // Without a selection the dialog stays open and KoordinatenSystem keeps its previous value.
      if (comboBox1.SelectedItem == null) return;
      var orgSystem = (TrafoKoordinatensystemConverter.Koordinatensystem)comboBox1.SelectedItem;
      KoordinatenSystem = orgSystem.Name;
      // Setting DialogResult closes the modal form.
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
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

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKoordinatentransformation));
      this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.button1 = new VELVORA.Core.Forms.Controls.GBButton();
      this.gbButton1 = new VELVORA.Core.Forms.Controls.GBButton();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // comboBox1
      // 
      resources.ApplyResources(this.comboBox1, "comboBox1");
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Name = "comboBox1";
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // gbButton1
      // 
      resources.ApplyResources(this.gbButton1, "gbButton1");
      this.gbButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.gbButton1.Name = "gbButton1";
      this.CancelButton = this.gbButton1;
      // 
      // FormKoordinatentransformation
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.gbButton1);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.comboBox1);
      this.Name = "FormKoordinatentransformation";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
