/*
 * Edits the three billed quantities of a trip and travel cost calculation (Außendiensttage,
 * Kilometer, Reisekosten) in a three-row grid. Init filters the shared Nebenkosten table and
 * builds a DataTable whose rows hold, for each quantity, a value from the calculation's settings,
 * a value taken from the Nebenkosten, and the value to bill in the Berechnen column. The three
 * DataRow fields keep references to those rows so that event handlers can write into them
 * directly. Button clicks and the mode combo change the Berechnen cells, and AcceptChanges writes
 * them back to the calculation object, so Init must run before any of these.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public partial class FahrtUndReisekostenBerechnungControl : AbrechnungsartControl
    {
        /// <summary>
        /// Assigned in FillData and used by the handlers to reach a specific grid row without
        /// searching; they stay null until Init has run SetData.
        /// </summary>
        private DataRow außendienstRow;
        private DataRow kilometerRow;
        private DataRow reisekostenRow;

        /// <summary>
        /// These must match the FieldName values of the designer's grid columns, or the columns
        /// will not bind to the table.
        /// </summary>
        private const string nameSpaltenName = "Name";
        private const string einstellungenSpaltenName = "Einstellungen";
        private const string nebenkostenSpaltenName = "Nebenkosten";
        private const string berechnenSpaltenName = "Berechnen";

        /// <summary>
        /// Copied from Init; the Settings setter restores the stored mode only when this is true.
        /// </summary>
        private bool added;

        public FahrtUndReisekostenBerechnungControl()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                new DefaultGridColumnManager().SetColumnReadOnly(gridColumnBeschreibung, true);
                gridColumnEinstellungen.AppearanceCell.BackColor = gridColumnNebenkosten.AppearanceCell.BackColor = AppearanceHelper.GetSystemColor(System.Drawing.SystemColors.ControlDark);

                // The handlers cast SelectedValue back to this enum type, so the combo must list
                // only its values.
                comboBoxVorgabe.EnumType = typeof(FahrtUndReisekostenBerechnung.BerechnungsVorgaben);
            }
        }

        public override object Settings
        {
            // Layout is a two-element array, with the base settings at index 0 and the selected
            // mode at index 1; the setter reads the same layout.
            get { return new object[] { base.Settings, comboBoxVorgabe.SelectedValue }; }
            set
            {
                object[] values = value as object[];

                if (values != null)
                {
                    if (values.Length > 0)
                    {
                        base.Settings = values[0];
                    }
                    // A missing second element, or one that is not a BerechnungsVorgaben, leaves
                    // the combo's current selection unchanged.
                    if (values.Length > 1 && values[1] is FahrtUndReisekostenBerechnung.BerechnungsVorgaben && added)
                    {
                        comboBoxVorgabe.SelectedValue = (FahrtUndReisekostenBerechnung.BerechnungsVorgaben)values[1];
                    }
                }
            }
        }

        public override void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen)
        {
            base.Init(added, currentBerechnungen);

            this.added = added;

            ((FahrtUndReisekostenBerechnung)Abrechnungsart).NebenkostenTable = AbrechnungsartDetailControl.NebenkostenTableHelper.DataTable;
            // The table is assigned and filtered before SetData because FillData reads the
            // Nebenkosten values through the calculation object.
            SetNebenkostenFilter();

            SetData();
        }

        private void SetNebenkostenFilter()
        {
            NebenkostenTableHelper helper = AbrechnungsartDetailControl.NebenkostenTableHelper;
            // Keeps the helper's current Parameter but limits the view to the two Nebenkostenart
            // ids listed.
            helper.Filter = new NebenkostenDataViewFilter { Parameter = AbrechnungsartDetailControl.NebenkostenTableHelper.Filter.Parameter, NebenkostenartIds = new int[] { 4, 3 } };
            AbrechnungsartDetailControl.NebenkostenTableHelper.SetFilter();
            // Every change in the Nebenkosten table refreshes the Nebenkosten cells of the grid.
            AbrechnungsartDetailControl.NebenkostenTableHelper.DatenChanged += new DataColumnChangeEventHandler(NebenkostenTableHelper_DatenChanged);
        }

        private void NebenkostenTableHelper_DatenChanged(object sender, DataColumnChangeEventArgs e)
        {
            RefreshChangedData();
        }

        /// <summary>
        /// Only the Nebenkosten cells of the Kilometer and Reisekosten rows are refreshed. The
        /// Berechnen cells are not touched, so billed values do not follow cost edits until the
        /// user copies them over.
        /// </summary>
        private void RefreshChangedData()
        {
            FahrtUndReisekostenBerechnung fahrtUndReisekostenBerechnung = (FahrtUndReisekostenBerechnung)Abrechnungsart;
            kilometerRow[nebenkostenSpaltenName] = fahrtUndReisekostenBerechnung.GetKmFromNebenkosten();
            reisekostenRow[nebenkostenSpaltenName] = fahrtUndReisekostenBerechnung.GetReisekostenFromNebenkosten();
        }

        private void SetData()
        {
            DataTable table = CreateTable();
            FillData(table);
            gridControl1.DataSource = table;
        }

        /// <summary>
        /// Columns.Add with only a name creates string columns, so all four columns hold strings;
        /// that is why AcceptChanges parses the values with Convert.
        /// </summary>
        private DataTable CreateTable()
        {
            return new DataTable
            {
                Columns = { { nameSpaltenName, typeof(string) }, { einstellungenSpaltenName }, { nebenkostenSpaltenName }, { berechnenSpaltenName } }
            };
        }

        private void FillData(DataTable table)
        {
            FahrtUndReisekostenBerechnung fahrtUndReisekostenBerechnung = (FahrtUndReisekostenBerechnung)Abrechnungsart;

            int außendiensttage = fahrtUndReisekostenBerechnung.GetAußendienstTage();
            // The Außendiensttage row gets an empty Nebenkosten value, and
            // gridView1_CustomRowCellEdit gives that cell no button editor.
            außendienstRow = AddRow(table, "Außendiensttage", außendiensttage, "", fahrtUndReisekostenBerechnung.Tage);
            // The kilometre value from settings is derived from the day count read just above.
            kilometerRow = AddRow(table, "Kilometer", fahrtUndReisekostenBerechnung.GetKm(außendiensttage), fahrtUndReisekostenBerechnung.GetKmFromNebenkosten(), fahrtUndReisekostenBerechnung.Km);
            reisekostenRow = AddRow(table, "Reisekosten", fahrtUndReisekostenBerechnung.GetReisekosten(), fahrtUndReisekostenBerechnung.GetReisekostenFromNebenkosten(), fahrtUndReisekostenBerechnung.Reisekosten);
        }

        private DataRow AddRow(DataTable table, string name, object einstellungenValue, object nebenkostenValue, object value)
        {
            DataRow row = table.NewRow();
            row[nameSpaltenName] = name;
            row[einstellungenSpaltenName] = einstellungenValue;
            row[nebenkostenSpaltenName] = nebenkostenValue;
            row[berechnenSpaltenName] = value;

            table.Rows.Add(row);
            return row;
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();

            FahrtUndReisekostenBerechnung fahrtUndReisekostenBerechnung = (FahrtUndReisekostenBerechnung)Abrechnungsart;
            // Values are parsed as double and then truncated, so a Berechnen cell holding 12.7
            // stores 12 in Tage or Km; Reisekosten is parsed as a decimal with no truncation.
            fahrtUndReisekostenBerechnung.Tage = (int)Convert.ToDouble(GetValue(außendienstRow[berechnenSpaltenName]));
            fahrtUndReisekostenBerechnung.Km = (int)Convert.ToDouble(GetValue(kilometerRow[berechnenSpaltenName]));
            fahrtUndReisekostenBerechnung.Reisekosten = Convert.ToDecimal(GetValue(reisekostenRow[berechnenSpaltenName]));
        }

        private object GetValue(object o)
        {
            if (o is DBNull) return "0";
            else return o;
        }

        /// <summary>
        /// In the Berechnen column, Reisekosten gets the calc editor and Außendiensttage the spin
        /// editor whose ValueChanged recomputes kilometres; any other row gets the plain spin
        /// editor. In the other two columns, Reisekosten gets the currency button editor and the
        /// rest get the float one, and both send clicks to repositoryItemButtonEdit_ButtonClick.
        /// </summary>
        private RepositoryItem GetRepositoryItem(string rowName, bool isBerechnenSpalte)
        {
            RepositoryItem repositoryItem = null;

            if (isBerechnenSpalte)
            {
                switch (rowName)
                {
                    case "Reisekosten":
                        repositoryItem = repositoryItemCalcEditKosten;
                        break;
                    case "Außendiensttage":
                        repositoryItem = repositoryItemSpinEditAnzahlAußendiensttage;
                        break;
                    default:
                        repositoryItem = repositoryItemSpinEditAnzahl;
                        break;
                }
            }
            else
            {
                if (rowName == "Reisekosten")
                {
                    repositoryItem = repositoryItemButtonEditCurrency;
                }
                else
                {
                    repositoryItem = repositoryItemButtonEditFloat;
                }
            }

            return repositoryItem;
        }

        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column != gridColumnBeschreibung)
            {
                DataRowView row = gridView1.GetRow(e.RowHandle) as DataRowView;

                string rowName = (string)row[nameSpaltenName];

                // The Außendiensttage row has no Nebenkosten value, so it is given no button to
                // copy from.
                if ((e.Column == gridColumnNebenkosten) && (rowName == "Außendiensttage"))
                {
                    e.RepositoryItem = null;
                }
                else
                {
                    e.RepositoryItem = GetRepositoryItem(rowName, e.Column == gridColumnBerechnen);
                }
            }
        }

        /// <summary>
        /// The focused cell is the Einstellungen or Nebenkosten cell whose button was pressed. Its
        /// value is copied into the same row's Berechnen cell; for example, a Kilometer row with
        /// 120 under Einstellungen gets 120 to bill.
        /// </summary>
        private void repositoryItemButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            object value = gridView1.GetFocusedValue();
            DataRow row = gridView1.GetFocusedDataRow();
            row[berechnenSpaltenName] = value;
        }

        /// <summary>
        /// Only in the Einstellung mode does a changed number of days recompute
        /// the kilometres to bill; in other modes the kilometre value stays as entered.
        /// </summary>
        private void repositoryItemSpinEditAnzahlAußendiensttage_ValueChanged(object sender, EventArgs e)
        {
            if (((FahrtUndReisekostenBerechnung.BerechnungsVorgaben)comboBoxVorgabe.SelectedValue) == FahrtUndReisekostenBerechnung.BerechnungsVorgaben.Einstellung)
            {
                FahrtUndReisekostenBerechnung fahrtUndReisekostenBerechnung = (FahrtUndReisekostenBerechnung)Abrechnungsart;
                if ((fahrtUndReisekostenBerechnung != null) && (gridControl1.DataSource != null))
                {
                    // The cast truncates the spin editor's decimal value to whole days.
                    int außendiensttage = (int)(((SpinEdit)sender).Value);
                    kilometerRow[berechnenSpaltenName] = fahrtUndReisekostenBerechnung.GetKm(außendiensttage);
                }
            }
        }

        private void comboBoxVorgabe_SelectedIndexChanged(object sender, EventArgs e)
        {
            FahrtUndReisekostenBerechnung fahrtUndReisekostenBerechnung = (FahrtUndReisekostenBerechnung)Abrechnungsart;
            // The DataSource check skips selection changes that fire before Init has built the
            // rows.
            if ((fahrtUndReisekostenBerechnung != null) && (gridControl1.DataSource != null))
            {
                fahrtUndReisekostenBerechnung.BerechnungsVorgabe = (FahrtUndReisekostenBerechnung.BerechnungsVorgaben)comboBoxVorgabe.SelectedValue;
                // Tage, Km and Reisekosten are read back only after ResetData and then overwrite
                // the Berechnen column, which discards any values the user typed.
                fahrtUndReisekostenBerechnung.ResetData();

                außendienstRow[berechnenSpaltenName] = fahrtUndReisekostenBerechnung.Tage;
                kilometerRow[berechnenSpaltenName] = fahrtUndReisekostenBerechnung.Km;
                reisekostenRow[berechnenSpaltenName] = fahrtUndReisekostenBerechnung.Reisekosten;
            }
        }
    }
}
