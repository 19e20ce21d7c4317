/*
 * Shows a checklist of all rows from the table "GB" plus the element type, with staff handled by a
 * dedicated query. Rows are read once, when the control is first created. Each item stores a
 * display text and a return value. Items whose value matches one of the preset strings start
 * checked. After the dialog closes, callers read the checked items through `ResultArray` or as a
 * joined string via `ToString`.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class FormObjektAuswahl : ModalForm
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private GBPanel panel1;
    private System.Windows.Forms.CheckedListBox listObjekte;
    protected GBButton btnClose;
    private string _anzeigeSpalte;
    private string _elementTyp;
    private string _rückgabeWert;
    private string[] _checkedWerte;
    private bool isCreateControl;

    /// <summary>
    /// The shorter constructors chain down to the three-argument one with defaults of display
    /// column "Name" and return column "ID".
    /// </summary>
    public FormObjektAuswahl(string elementTyp)
      : this(elementTyp, "Name")
    {
    }

    public FormObjektAuswahl(string elementTyp, string anzeigeSpalte)
      : this(elementTyp, anzeigeSpalte, "ID")
    {
    }

    public FormObjektAuswahl(string elementTyp, string anzeigeSpalte, string rückgabeWert)
    {
      InitializeComponent();

      _elementTyp = elementTyp;
      _anzeigeSpalte = anzeigeSpalte;
      _rückgabeWert = rückgabeWert;

      this.Text = elementTyp;
    }
    /// <summary>
    /// Preset values are stored after the base constructor runs, and are applied when the items are
    /// added.
    /// </summary>
    public FormObjektAuswahl(string elementTyp, string anzeigeSpalte, string rückgabeWert, string[] checkedWerte) : this(elementTyp, anzeigeSpalte, rückgabeWert)
    {
      _checkedWerte = checkedWerte;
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormObjektAuswahl));
      this.listObjekte = new System.Windows.Forms.CheckedListBox();
      this.panel1 = new VELVORA.Core.Forms.GBPanel();
      btnClose = new VELVORA.Core.Forms.Controls.GBButton();
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // listObjekte
      // 
      this.listObjekte.CheckOnClick = true;
      resources.ApplyResources(this.listObjekte, "listObjekte");
      this.listObjekte.Name = "listObjekte";
      // 
      // panel1
      // 
      panel1.Controls.Add(btnClose);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // btnClose
      // 
      resources.ApplyResources(btnClose, "btnClose");
      btnClose.Name = "btnClose";
      btnClose.Click += btnClose_Click;
      // 
      // FormObjektAuswahl
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.listObjekte);
      this.Controls.Add(this.panel1);
      this.Name = "FormObjektAuswahl";
      panel1.ResumeLayout(false);
      ResumeLayout(false);

    }
    #endregion

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      // Nothing is loaded in the designer, and the flag prevents a second load if
      // `OnCreateControl` runs again, which would duplicate the items.
      if (DesignMode) { return; }

      if (isCreateControl) { return; }
      isCreateControl = true;
      loadObjects();
    }

    #region liefert die gecheckten Werte
 
    public ArrayList ResultArray
    {
      get
      {
        // Returns a new list, so the caller's copy does not change when checks change later.
        return new ArrayList(listObjekte.CheckedItems);
      }
    }
    #endregion

    private void loadObjects()
    {
      string cmd = null;
      // Staff rows combine name and person text, separated by two tabs. Only staff whose
      // `gesperrt` date is empty or later than the current Central European time are listed.
      if (_elementTyp == "Mitarbeiter")
      {
        cmd = "select GBMitarbeiter.Name, GBMitarbeiter.Name + '\t\t' + " + new AdressDataManager().Person + " from GBMitarbeiter join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID where gesperrt>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') or gesperrt is null";
      }
      else
      {
        // With the defaults and type "Projekt", this gives "select ID, Name as Text from
        // GBProjekt". Column 0 is the value and column 1 is the text.
        cmd = string.Format("select {0}, {1} as Text from GB{2}", _rückgabeWert, _anzeigeSpalte, _elementTyp);
      }
      using (OleDbDataReader reader = GBDB.Instance.CreateCommand(cmd).ExecuteReader())
      {
        while (reader.Read())
        {
          addObject(reader.GetValue(1).ToString(), reader.GetValue(0));
        }
      }
    }
    public void addObject(string text, object wert)
    {
      CheckState chk = CheckState.Unchecked;
      if (_checkedWerte != null)
      {
        if(preSelectEntry(wert))
        {
          chk = CheckState.Checked;
        }
      }
      listObjekte.Items.Add(new ElementEntry(text, wert), chk);

    }
    private bool preSelectEntry(object wert)
    {
      // Returns true on the first preset string that `wert.Equals` accepts, and false when none
      // does.
      foreach (string checkedWert in _checkedWerte)
      {
        if (wert.Equals(checkedWert))
        {
          return true;
        }
      }
      return false;
    }
    public override string ToString()
    {
      // Values that are blank after trimming are skipped, and each kept value is followed by "; ".
      // Values 4 and 9 give "4; 9; ", and no checked items gives an empty string.
      string result = string.Empty;
      foreach(ElementEntry ent in ResultArray)
      {
        if (ent._wert.ToString().Trim().Length > 0)
        {
          result = result + ent._wert.ToString() + "; ";
        }
      }
      return result;
    }
    private void btnClose_Click(object sender, EventArgs e)
    {
      base.Close();
    }
    private class ElementEntry
    {
      public string _text;
      public object _wert;
      public ElementEntry(string text, object wert)
      {
        _text = text;
        _wert = wert;
      }
      /// <summary>
      /// The checklist displays an item through `ToString`, so only the text is shown while the
      /// value stays hidden.
      /// </summary>
      public override string ToString()
      {
        return _text;
      }
    }
  }
}
