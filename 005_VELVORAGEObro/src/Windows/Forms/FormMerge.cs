/*
 * Shows a dialog that merges one record of a given element type into another. The constructor
 * builds both combo boxes before the designer controls and fills in the element type name in the
 * captions. The left combo is fixed to the record passed in `_args` and is the one that remains.
 * The second combo picks the record to merge away, filtered so that excluded IDs and the record
 * itself cannot be chosen. Clicking the merge button hands both IDs to `GBControl.MergeObjekt` and
 * closes the dialog with OK once the merge succeeds.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class FormMerge : ModalForm
  {
    private GBLabel label1;
    private GBLabel label2;
    private GBButton buttonMerge;
    private GBComboBox cboBleibend;
    private GBComboBox cboWeg;
    private ISelectArgs _args;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private IDbConnector dbConnector;

    public FormMerge(ISelectArgs args, string excludeMergeIds, IDbConnector dbConnector)
    {
      
      this.dbConnector = dbConnector;
      _args = args;
      if (excludeMergeIds == null) { excludeMergeIds = string.Empty; }
      InitializeCombos(excludeMergeIds);
      // The combos are created before this call, so they go into `Controls` ahead of the designer
      // labels and button.
      InitializeComponent();

      // Every caption from the resources uses "Objekt" as a placeholder that is replaced by the
      // element type name.
      Text = Text.Replace("Objekt", _args.ElementTyp);
      label1.Text = label1.Text.Replace("Objekt", _args.ElementTyp);
      label2.Text = label2.Text.Replace("Objekt", _args.ElementTyp);

      this.Load += FormMerge_Load_Focus;
    }

    private void FormMerge_Load_Focus(object sender, EventArgs e)
    {
      // The handler detaches itself, so focus is set only on the first Load.
      this.Load -= FormMerge_Load_Focus;
      this.SetFocus();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMerge));
      this.label1 = new GBLabel();
      this.label2 = new GBLabel();
      buttonMerge = new GBButton();
      SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // buttonMerge
      // 
      resources.ApplyResources(buttonMerge, "buttonMerge");
      buttonMerge.Name = "buttonMerge";
      buttonMerge.Click += buttonMerge_Click;
      // 
      // FormMerge
      // 
      resources.ApplyResources(this, "$this");
      Controls.Add(buttonMerge);
      Controls.Add(this.label2);
      Controls.Add(this.label1);
      Name = "FormMerge";
      ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Builds both combos in code rather than in the designer, because their kind depends on
    /// `_args.ElementTyp`.
    /// </summary>
    private void InitializeCombos(string excludeMergeIds)
    {
      cboBleibend = GBComboBox.CreateComboBox(_args.ElementTyp);
      cboWeg = GBComboBox.CreateComboBox(_args.ElementTyp);

      int elementId = Convert.ToInt32(_args.ElementId);

      cboBleibend.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      cboBleibend.Location = new System.Drawing.Point(156, 8);
      cboBleibend.Name = "cboBleibend";
      cboBleibend.Size = new System.Drawing.Size(200, 21);
      // `cboBleibend` is preselected with the current record and made read-only and untabbable, so
      // the record that remains cannot be changed.
      cboBleibend.SelectedValue = elementId;
      cboBleibend.TabStop = false;
      cboBleibend.ReadOnly = true;

      cboWeg.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      cboWeg.Location = new System.Drawing.Point(156, 46);
      cboWeg.Name = "cboWeg";
      cboWeg.Size = new System.Drawing.Size(200, 21);
      cboWeg.TabIndex = 1;

      // Only combos that can show archived entries get the context menu; for staff the caption
      // reads "auch gesperrte" instead.
      if (cboWeg is ArchivItemsComboBox)
      {
        cboWeg.ContextMenu = new ContextMenu();
        string caption = (cboWeg is GBComboBoxMitarbeiter ? "auch gesperrte" : "auch archivierte");
        cboWeg.ContextMenu.MenuItems.Add(caption,new EventHandler(menuArchivierte_Click));
      }

      // Only entries that parse as integers are kept; an empty `excludeMergeIds` splits into one
      // empty entry, which is dropped. For example, "3,x,7" with element 12 and type Kunde gives
      // "GBKunde.ID not in (3,7,12)".
      List<string> ids = new List<string>();
      foreach (string id in excludeMergeIds.Split(','))
      {
        int value;
        if (int.TryParse(id, out value))
        {
          ids.Add(value.ToString());
        }
      }
      ids.Add(elementId.ToString());
      cboWeg.Filter = "GB" + _args.ElementTyp + ".ID not in (" + string.Join(",", ids) + ")";
      // Activity types can only be merged with activities whose `auftragsbezogen` value matches
      // that of the remaining record.
      if (_args.ElementTyp == "Tätigkeitsart")
      {
        cboWeg.Filter += " and auftragsbezogen = (select auftragsbezogen from GBTätigkeitsart where ID=" + elementId + ")";
      }
      cboWeg.HideContextMenuHistory = true;
  
      Controls.Add(cboBleibend);
      Controls.Add(cboWeg);
    }

    private void menuArchivierte_Click(object sender, EventArgs e)
    {
      MenuItem mnu = (MenuItem)sender;
      ArchivItemsComboBox cbo = (ArchivItemsComboBox)cboWeg;
      // The flag takes the state from before the toggle: the first click sets it to false and
      // checks the item. The combo is then requeried so the list reflects the new setting.
      cbo.ForceNurLaufendeEinträge = mnu.Checked;
      mnu.Checked = !mnu.Checked;
      cbo.Requery();
    }
        
    private void SetFocus()
    {
      // Focusing `cboBleibend` first and `cboWeg` last leaves the input focus on the combo the
      // user must fill.
      this.cboBleibend.Focus();
      this.cboWeg.Focus();
    }

    private void buttonMerge_Click(object sender, EventArgs e)
    {
      string message = null;

      if (cboBleibend.SelectedValue == null)
      {
        message = ml.ml_string(1747, "kein Objekt gewählt, mit dem verschmolzen werden soll!");
      }
      // When both combos are empty, this check runs second, so its message is the one shown.
      if (cboWeg.SelectedValue == null)
      {
        message = ml.ml_string(1757, "kein Objekt gewählt, das verschmolzen werden soll!");
      }
      if (message != null)
      {
        System.Windows.Forms.MessageBox.Show(message, Text,
          MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }
      // Splitting on an empty separator array splits on whitespace; "Müller Hans" yields "Müller".
      string endName = cboBleibend.Text.ToString().Split(Array.Empty<char>())[0];
      GBControl.MergeObjekt merge = new GBControl.MergeObjekt(_args.ElementTyp, (int)cboWeg.SelectedValue, endName, dbConnector);
      // `cboWeg` supplies the record that is merged away and `cboBleibend` the one that stays. If
      // the merge fails, the dialog remains open.
      if (merge.executeMerge((int)cboBleibend.SelectedValue))
      {
        // The load timestamp for the element type is updated only after a successful merge.
        DataLoadTimestamp.SetTimestamp(_args.ElementTyp);
        this.DialogResult = DialogResult.OK;
        base.Close();
      }
    }
  }
}
