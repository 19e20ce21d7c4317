/*
 * Lets the user pick records from the GBGemarkungsLand table and write each one to its own XML
 * file, and imports such a file back through a file dialog. GemarkungsManager.Export shows
 * GemarkungsExportForm as a modal dialog. On Load the form fills a checked list from the table.
 * Pressing export stores the checked rows in CheckedLandRows and then closes the form. Cancel
 * closes without setting the property, so it stays null and nothing is exported. Import asks for a
 * file, asks whether addresses should come along, and asks for a confirmation before it processes
 * anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;


namespace VELVORA.GEObüro.Windows.Forms
{
  public class GemarkungsExportForm : XtraForm
  {
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;
    private SimpleButton simpleButtonExport;
    private SimpleButton simpleButtonAbbruch;
    private GroupControl groupControl1;
    private CheckedListBoxControl checkedListBoxControl1;

    /// <summary>
    /// Stays null until the export button is pressed, and each Load resets it to null. Null
    /// therefore means cancelled, while an empty array means export was pressed with nothing
    /// checked.
    /// </summary>
    public DataRow[] CheckedLandRows { get; private set; }

    public GemarkungsExportForm()
    {
      InitializeComponent();

      Icon = Icons16.Datenbank_Export_16x16.ConvertToIcon(16);
    }

    private void simpleButtonExport_Click(object sender, EventArgs e)
    {
      List<DataRow> lst = new List<DataRow>();
      // Each checked item is a DataRowView because FillList binds a DataTable as the data source.
      foreach (DataRowView dr in checkedListBoxControl1.CheckedItems)
      {
        lst.Add(dr.Row);
      }

      CheckedLandRows = lst.ToArray();

      Close();
    }

    private void GemarkungsExportForm_Load(object sender, EventArgs e)
    {
      // This skips the database query while the form is shown in the designer.
      if (!DesignMode)
      {
        CheckedLandRows = null;
        FillList();
      }
    }

    private void FillList()
    {
      DataTable data = new DataTable();
      string sql = $"SELECT * FROM GBGemarkungsLand;";

      using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
        adapter.Fill(data);
      checkedListBoxControl1.DataSource = data;
      // The table must have Name and ID columns, because Export later reads these same columns
      // from the returned rows.
      checkedListBoxControl1.DisplayMember = "Name";
      checkedListBoxControl1.ValueMember = "ID";
    }

    private void simpleButtonAbbruch_Click(object sender, EventArgs e)
    {
      Close();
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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(GemarkungsExportForm));
      tableLayoutPanel1 = new TableLayoutPanel();
      tableLayoutPanel2 = new TableLayoutPanel();
      tableLayoutPanel3 = new TableLayoutPanel();
      simpleButtonExport = new SimpleButton();
      simpleButtonAbbruch = new SimpleButton();
      groupControl1 = new GroupControl();
      checkedListBoxControl1 = new CheckedListBoxControl();
      tableLayoutPanel1.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      tableLayoutPanel3.SuspendLayout();
      ((ISupportInitialize)groupControl1).BeginInit();
      groupControl1.SuspendLayout();
      ((ISupportInitialize)checkedListBoxControl1).BeginInit();
      SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
      tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 1);
      tableLayoutPanel1.Controls.Add(groupControl1, 0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
      tableLayoutPanel2.Controls.Add(tableLayoutPanel3, 1, 0);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // tableLayoutPanel3
      // 
      resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
      tableLayoutPanel3.Controls.Add(simpleButtonExport, 0, 0);
      tableLayoutPanel3.Controls.Add(simpleButtonAbbruch, 1, 0);
      tableLayoutPanel3.Name = "tableLayoutPanel3";
      // 
      // simpleButtonExport
      // 
      resources.ApplyResources(simpleButtonExport, "simpleButtonExport");
      simpleButtonExport.Name = "simpleButtonExport";
      simpleButtonExport.Click += new EventHandler(simpleButtonExport_Click);
      // 
      // simpleButtonAbbruch
      // 
      simpleButtonAbbruch.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(simpleButtonAbbruch, "simpleButtonAbbruch");
      simpleButtonAbbruch.Name = "simpleButtonAbbruch";
      simpleButtonAbbruch.Click += new EventHandler(simpleButtonAbbruch_Click);
      // 
      // groupControl1
      // 
      groupControl1.Controls.Add(checkedListBoxControl1);
      resources.ApplyResources(groupControl1, "groupControl1");
      groupControl1.Name = "groupControl1";
      // 
      // checkedListBoxControl1
      // 
      checkedListBoxControl1.CheckOnClick = true;
      resources.ApplyResources(checkedListBoxControl1, "checkedListBoxControl1");
      checkedListBoxControl1.Name = "checkedListBoxControl1";
      // 
      // GemarkungsExportForm
      // 
      AcceptButton = simpleButtonExport;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = simpleButtonAbbruch;
      Controls.Add(tableLayoutPanel1);
      Name = "GemarkungsExportForm";
      Load += new EventHandler(GemarkungsExportForm_Load);
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      tableLayoutPanel3.ResumeLayout(false);
      ((ISupportInitialize)groupControl1).EndInit();
      groupControl1.ResumeLayout(false);
      ((ISupportInitialize)checkedListBoxControl1).EndInit();
      ResumeLayout(false);
    }
  }

  internal class GemarkungsManager
  {
    public void Import()
    {
      string inputFile = GetXmlFile();
      if (inputFile != null)
      {
        DialogResult adressenAntwort = MessageBox.Show(GEObüroMain.gbform, ml.ml_string(2094, "Möchten Sie neben den Gemarkungen auch Adressen und deren Zuordnung importieren?"), ml.ml_string(1158, "Import"), MessageBoxButtons.YesNoCancel);
        // Yes also imports addresses, No imports only the Gemarkungen, and Cancel stops the
        // import.
        if (adressenAntwort != DialogResult.Cancel)
        {
          DialogResult warnungAntwort = MessageBox.Show(GEObüroMain.gbform, "Achtung: eventuell vorhandene, 4-stellige Gemarkungsschlüssel des Landes werden jetzt auf 6 Stellen erweitert.", ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
          if (warnungAntwort == DialogResult.OK)
          {
            IO.GemarkungsImport gemarkungsImport = new IO.GemarkungsImport(inputFile, (adressenAntwort == DialogResult.Yes));
            gemarkungsImport.Process();
          }
        }
      }
    }

    private string GetXmlFile()
    {
      string strRetVal = null;
      OpenFileDialog ofDialog = new OpenFileDialog
      {
        Filter = ml.ml_string(2625, "XML-Dateien|*.xml"),
        DefaultExt = "xml",
        InitialDirectory = GEObüroMain.GBEinstellungen.Basispfad + @"Demo\Gemarkungen"
      };

      // A dialog that is not confirmed returns null, and Import treats that as an abort.
      if (ofDialog.ShowDialog() == DialogResult.OK)
        strRetVal = ofDialog.FileName;

      return strRetVal;
    }

    public void Export()
    {
      using (GemarkungsExportForm form = new GemarkungsExportForm())
      {
        form.ShowDialog();
        if (form.CheckedLandRows != null)
        {
          foreach (DataRow dr in form.CheckedLandRows)
          {
            // The casts need ID to be an int and Name a string. A DBNull value or any other type
            // throws InvalidCastException.
            Export((int)dr["ID"], (string)dr["Name"]);
          }
        }
      }
    }

    private void Export(int id, string name)
    {
      DataSet dsOut = new DataSet();
      IO.GemarkungsExport exp = new IO.GemarkungsExport(id, dsOut);
      exp.Process();

      // The path is Basispfad followed directly by the name, so a row named "Nord" writes
      // Basispfad + "Nord.xml". WriteSchema embeds the schema so the column types can be read
      // back.
      dsOut.WriteXml($@"{GEObüroMain.GBEinstellungen.Basispfad}{name}.xml", XmlWriteMode.WriteSchema);
    }
  }
}
