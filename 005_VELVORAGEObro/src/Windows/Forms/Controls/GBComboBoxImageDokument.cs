/*
 * A document combo box that loads GBDokument rows and marks a row read-only unless a GBDruckliste
 * row references it. It shows a file-type icon instead of text, and the full name is given as a
 * tooltip. Clicking an editable box opens the selected document. If no document is selected, the
 * click lets the user pick a file, adds it to the document store and selects its new ID.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Dokumente;

using static VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Eine Combobox für Dokumente.
    /// </summary>
    public class GBComboBoxImageDokument : ComboBoxImage, IToolTipData
    {
        /// <summary>
        /// DokumentComboItem
        /// </summary>
        public class DokumentComboItem : ComboBoxImage.ComboBoxImageItem
        {
            private DateTime erzeugt;
            private string typ = "";
            private string dokumentname= "";

            /// <summary>
            /// Reads the Name, Dokumenttyp, erzeugt and ReadOnly columns produced by the owning
            /// box's what clause.
            /// </summary>
            public DokumentComboItem(OleDbDataReader r)
                : base(r)
            {
                dokumentname = r["Name"].ToString();
                typ= r["Dokumenttyp"].ToString();
                erzeugt = (DateTime)r["erzeugt"];
                ReadOnly = (bool)r["ReadOnly"];
            }

            public bool ReadOnly { get;  }

            /// <summary>
            /// The icon depends on both the document type and the read-only flag.
            /// </summary>
            public override Image Img => IconReader.GetFileTypeImage(typ, ReadOnly);

            /// <summary>
            /// For example, name "Plan", value 17 and type "pdf" give "Plan (17pdf) vom " followed
            /// by the short date of erzeugt.
            /// </summary>
            public override string Name => dokumentname + " (" + Wert?.ToString() + typ + ml_string(4717, ") vom ") + erzeugt.ToShortDateString();
        }

        public GBComboBoxImageDokument()
        {
            if (DesignMode)
            {
                return;
            }
            // DISTINCT merges the duplicates that arise when several print-list rows join to one
            // document. ReadOnly is 0 when such a row exists and 1 otherwise.
            what = "DISTINCT GBDokument.ID, GBDokument.Dokumenttyp, GBDokument.Name, GBDokument.erzeugt,\r\n" +
                    "CAST((CASE WHEN GBDruckliste.ID IS NOT NULL THEN 0 ELSE 1 END) as bit) ReadOnly ";
            displayName = "GBDokument.Dokumenttyp";
            from = "GBDokument";
            // The left join keeps documents without a print-list row, and those come out
            // read-only.
            join = "left join GBDruckliste on gbdruckliste.#dokument=GBDokument.ID";
            comboItemClass = typeof(DokumentComboItem);
            sqlActive = true;
            idname = "GBDokument.ID";
            _order = "GBDokument.Name, GBDokument.ID";
            // The text is hidden and the image panel is shown, so the box displays the icon.
            ShowText = false;
            panel.Visible = true;

        }

        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                base.ReadOnly = value;
                // The panel stays visible whichever way read-only is set.
                panel.Visible = true;
            }
        }

        protected override void addDisplaytableValue(OleDbDataReader r)
        {
            base.addDisplaytableValue(r);
            // Every row adds a DokumentComboItem to Items, in addition to whatever the base call
            // records.
            DokumentComboItem ci = new DokumentComboItem(r);
            Items.Add(ci);
        }

        /// <summary>
        /// Überschreibt die Logik von BaseComlobBox
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // When the box is editable, a single click acts like a double click.
            if (!readOnly)
            {
                OnDoubleClick(e);
            }
            else
            {
                base.OnClick(e);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // An int value means a document is selected, and it is opened directly.
            if (SelectedValue is int)
            {
                DokumentenManagement.Instance.OpenDokument((int)SelectedValue, false,true);
            }
            else
            {
                // Without a selected document, only an editable box offers to add a file.
                if (!readOnly)
                {
                    OpenFileDialog f = new OpenFileDialog();
                    f.ShowDialog();
                    // A canceled dialog leaves FileName empty, so nothing is added.
                    if (f.FileName != string.Empty)
                    {
                        try
                        {
                            // The new document is stamped with the current time. Its ID is
                            // converted to int so that later clicks take the open-document branch.
                            var id = DokumentenManagement.Instance.AddToAblage(f.FileName, false, DateTime.Now);
                            SelectedValue = Convert.ToInt32(id);
                        }
                        catch (Exception exc)
                        {
                            // Errors from storing the file are reported next to this control
                            // instead of being passed on.
                            GBControl.ShowErrorMessage(this, exc.Message);
                        }
                    }
                }
            }
        }

        public Size GetSize(Point pt)
        {
            // No explicit tooltip size is requested.
            return new Size(0, 0);
        }

        public string GetToolTipText(Point pt)
        {
            // Returns the composed name of the selected document, or an empty text if nothing is
            // selected.
            return (SelectedItem is DokumentComboItem item) ? item.Name : "";
        }
    }
}
