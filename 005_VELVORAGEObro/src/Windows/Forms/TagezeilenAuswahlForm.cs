/*
 * Implements a modal dialog that lets the user pick the hour rows of a `stundenTableHelper` table
 * to bill under one `AbrechnungsartBerechnung`. The constructor first deletes rows that belong to
 * other billing types, presets the `Auswahl` flag, and mirrors the caller's staff-group lists into
 * local copies. It then filters and shows the rows in the grid. Each grid edit and each selection
 * change recomputes the summed hours in the local lists. On OK, the local values are written back
 * into the caller's lists and, for a main service with the option set, also into the KoStat lists.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEOgraf;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Requires `stundenTableHelper.UnterFilter` to be a `StundenDataViewFilter` and the table to
    /// carry the columns `Auswahl`, `_AbrechnungsartGUID`, `__RechnungsdatenArtikelstamm`,
    /// `#Artikelstamm`, `#Tätigkeitsart`, `_Master` and `ID`.
    /// </summary>
    public class TagezeilenAuswahlForm : XtraForm
    {
        private MitarbeitergruppenListe mitarbeitergruppenListeInnenStunden;
        private MitarbeitergruppenListe mitarbeitergruppenListeAussenStunden;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The caller's lists; any of them may be null, which hides the matching group and skips it
        /// in `Recalc` and `accept`.
        /// </summary>
        private MitarbeitergruppenListe listeInnen;
        private MitarbeitergruppenListe listeAussen;
        private MitarbeitergruppenListe mitarbeitergruppenListeGesamt;
        private MitarbeitergruppenListe listeMix;
        private AbrechnungsartBerechnung abrechnungsart;
        /// <summary>
        /// Used by `SetFilter` only when all three source lists are null, and written in `accept`
        /// only for a main service with `inKostatStundenÜbertragen` set.
        /// </summary>
        private MitarbeitergruppenListe koStatInnen;
        private MitarbeitergruppenListe koStatAussen;
        /// <summary>
        /// Set once by `DeleteFremdeBerechnungsRows`, then read by `InitAuswahl` and by the
        /// `DatenChanged` handler.
        /// </summary>
        private bool isHauptLeistung;
        private Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer gridControl1;
        private XtraGrid.OptionsGridViewExtender optionGridView;
        /// <summary>
        /// The billing object reached by following the source list's Tag path; its `Ident` is the
        /// GUID stored on rows of a non-main service.
        /// </summary>
        private VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung abrechnungsartIdent;
        private VELVORA.GEObüro.Abrechnungsmodule.StundenTableHelper stundenTableHelper;
        private readonly Tätigkeitsarten tätigkeitsarten;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupInnenStunden;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupAußenStunden;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupGesamtstunden;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private readonly bool inKostatStundenÜbertragen;

        /// <summary>
        /// The explicit cast throws if `UnterFilter` is any other filter type.
        /// </summary>
        Abrechnungsmodule.Data.StundenDataViewFilter Filter =>
            (Abrechnungsmodule.Data.StundenDataViewFilter)stundenTableHelper.UnterFilter;

        public TagezeilenAuswahlForm(AbrechnungsartBerechnung abrechnungsart, Abrechnungsmodule.StundenTableHelper stundenTableHelper, MitarbeitergruppenListe listeInnen, MitarbeitergruppenListe listeAussen, MitarbeitergruppenListe listeMix,
        MitarbeitergruppenListe koStatInnen, MitarbeitergruppenListe koStatAussen, bool inKostatStundenÜbertragen)
        {
            InitializeComponent();

            // Returning here lets the designer build the form without the constructor arguments.
            if (Designer.DesignMode) return;

            new CenterLayoutItemInitializer(this, emptySpaceItem1, emptySpaceItem2);

            this.abrechnungsart = abrechnungsart;
            this.listeInnen = listeInnen;
            this.listeAussen = listeAussen;
            this.listeMix = listeMix;

            // Must run before `DeleteFremdeBerechnungsRows` and `InitAuswahl`, which both compare
            // row GUIDs with `abrechnungsartIdent.Ident`.
            abrechnungsartIdent = GetIdentAbrechnungsart(abrechnungsart);

            this.koStatInnen = koStatInnen;
            this.koStatAussen = koStatAussen;

            this.inKostatStundenÜbertragen = inKostatStundenÜbertragen;

            this.stundenTableHelper = stundenTableHelper;
            tätigkeitsarten = new Tätigkeitsarten(GBDB.Instance);

            // The order matters: this call sets `isHauptLeistung`, which `InitAuswahl` then needs
            // to preset the selection.
            DeleteFremdeBerechnungsRows();
            InitAuswahl();
            InitMitarbeitergruppenListen();

            setListe(this.listeMix, mitarbeitergruppenListeGesamt, abrechnungsart);
            setListe(this.listeInnen, mitarbeitergruppenListeInnenStunden, abrechnungsart);
            setListe(this.listeAussen, mitarbeitergruppenListeAussenStunden, abrechnungsart);

            InitStundenauswahlliste();

            // Computed before `AddEvents`, so these initial sums raise no `DatenChanged` handling.
            Recalc();
            AddEvents();

            var initializer = new FormSettingsInitializer(this, "Tagezeilen-Auswahl Form", "5ED9DF09-A88E-4DF2-A4E0-6368CE6EC09B", GBDB.Instance, GBForm.UserID);
            initializer.SettingsController.SettingItemProvider.Add(layoutControl1, "24F0D0EF-D8B0-4F62-AE8F-1B1CE9C8FF27", "LayoutControl");
            initializer.SettingsController.SettingItemProvider.Add(gridControl1.GridControl, "A548A9D5-F751-412D-A450-E05019B79709", "Grid");

            // Restored layout settings can set group visibility, so the visibility derived from
            // the source lists is applied again afterwards.
            initializer.SettingsController.Restored += (_, __) => InitMitarbeitergruppenListen();
            simpleButtonOk.Click += (_, __) => accept();
            // `accept` runs from the Click handler, and this `DialogResult` then ends a modally
            // shown dialog with OK.
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            gridControl1.GridControl.RowUpdated += (_, __) => Recalc();
        }

        private void AddEvents()
        {
            stundenTableHelper.DatenChanged += stundenTableHelper_DatenChanged;
        }

        private void RemoveEvents()
        {
            stundenTableHelper.DatenChanged -= stundenTableHelper_DatenChanged;
        }

        private void stundenTableHelper_DatenChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Unsubscribed while this handler writes to the row and its sub-rows, so those writes
            // do not re-enter the handler.
            RemoveEvents();

            DataRow row = e.Row;
            // The cast requires a boolean; a DBNull `Auswahl` would throw here.
            bool isAuswahl = (bool)row["Auswahl"];
            // Only a selected row of a non-main service gets the ident GUID; a deselected row, or
            // any row of a main service, gets DBNull.
            row["_AbrechnungsartGUID"] = isAuswahl && !isHauptLeistung ? abrechnungsartIdent.Ident : (object)DBNull.Value;

            if (Filter.Trupp == true)
            {
                // In Trupp mode the sub-rows point to their master through `_Master`. For example,
                // ID 42 selects the rows whose `_Master` is 42, and those rows copy the master's
                // selection and GUID.
                var rows = stundenTableHelper.DataTable.Select($"_Master = {row["ID"]}");
                foreach (DataRow subRow in rows)
                {
                    subRow["Auswahl"] = row["Auswahl"];
                    subRow["_AbrechnungsartGUID"] = row["_AbrechnungsartGUID"];
                    stundenTableHelper.ZuweisenBerechnung(subRow);
                }
            }

            AddEvents();
        }

        private void InitAuswahl()
        {
            foreach (DataRow row in stundenTableHelper.DataTable.Rows)
            {
                // Only a row whose `Auswahl` is exactly false is preset; true and DBNull values
                // stay unchanged.
                if (!false.Equals(row["Auswahl"])) continue;

                // A row starts selected when its article master matches and its GUID fits the
                // service kind: empty for a main service, equal to the ident for a non-main
                // service.
                row["Auswahl"] = abrechnungsart.RechnungsdatenArtikelstammID.Equals(row["__RechnungsdatenArtikelstamm"]) 
                    && (isHauptLeistung && row.IsNull("_AbrechnungsartGUID") || !isHauptLeistung && abrechnungsartIdent.Ident.ToString() == row["_AbrechnungsartGUID"].ToString());
            }

            // Commits the preset values as the original state, so the rows start out unchanged.
            stundenTableHelper.DataTable.AcceptChanges();
        }

        /// <summary>
        /// Entfernt Tabellenzeilen, die nicht in der Abrechnungsart/Artikelstamm enthalten sind.
        /// </summary>
        public void DeleteFremdeBerechnungsRows()
        {
            isHauptLeistung = IsHauptLeistung();

            foreach (DataRow row in stundenTableHelper.DataTable.Rows)
            {
                // A row without `#Artikelstamm` is always kept.
                if (row.IsNull("#Artikelstamm")) continue;

                // Ist bereits eine zugehörige Abrechnungsart
                if (abrechnungsart.RechnungsdatenArtikelstammID.Equals(row["__RechnungsdatenArtikelstamm"]))
                {
                    if (isHauptLeistung && row.IsNull("_AbrechnungsartGUID"))
                    {
                        continue;
                    }
                    else if (!isHauptLeistung && abrechnungsartIdent.Ident.ToString() == row["_AbrechnungsartGUID"].ToString())
                    {
                        continue;
                    }
                }

                // Rows of another article master, or with a GUID that does not fit the service
                // kind, are marked deleted. The `AcceptChanges` call after the loop removes them
                // from the table.
                row.Delete();
            }

            stundenTableHelper.DataTable.AcceptChanges();
        }

        private void InitStundenauswahlliste()
        {
            MitarbeitergruppeCollection currentGruppen = new MitarbeitergruppeCollection();
            SetFilter(currentGruppen);

            // `Filter.Trupp` is only known after `SetFilter`. In Trupp mode the collected groups
            // are dropped and the configured groups are used instead.
            if (Filter.Trupp)
            {
                stundenTableHelper.ConvertToTrupp(abrechnungsart);
                currentGruppen = null;
            }

            // If no source list provided any group rows, the module configuration's groups serve
            // as the fallback.
            if (currentGruppen == null || currentGruppen.Count == 0)
            {
                currentGruppen = abrechnungsart.Abrechnungsmodul.Konfiguration.Mitarbeitergruppen;
            }

            stundenTableHelper.SetErrorInfo(currentGruppen);
            gridControl1.Init(stundenTableHelper);
        }

        private void SetFilter(MitarbeitergruppeCollection currentGruppen)
        {
            // All three flags are reset and then OR-ed over the lists, so a flag is set if any
            // list has it.
            Filter.Trupp = false;
            Filter.Innen = false;
            Filter.Aussen = false;

            // If the caller passed none of the three normal lists, the KoStat lists decide the
            // filter instead.
            MitarbeitergruppenListe[] lists = (listeAussen == null && listeInnen == null && listeMix == null
                ? new MitarbeitergruppenListe[] { koStatAussen, koStatInnen }
                : new MitarbeitergruppenListe[] { listeAussen, listeInnen, listeMix });

            foreach (MitarbeitergruppenListe li in lists)
            {
                if (li == null) continue;

                Filter.Trupp |= li.Trupp;
                Filter.Innen |= li.Innen;
                Filter.Aussen |= li.Aussen;

                if (currentGruppen != null)
                {
                    // Collects the `Mitarbeitergruppe` of every row in each list's grid view into
                    // `currentGruppen`.
                    foreach (DataRowView rows in ((Core.Forms.Controls.CustomDataGrid)li.DataGrid).DataView)
                        currentGruppen.Add(rows["_Mitarbeitergruppe"] as AbrechnungsmodulKonfiguration.Mitarbeitergruppe);
                }
            }

            stundenTableHelper.SetFilter();
        }

        private void InitMitarbeitergruppenListen()
        {
            // The updates are batched so that the three visibility changes cause a single
            // relayout.
            layoutControl1.BeginUpdate();

            if (listeInnen is null) layoutControlGroupInnenStunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            else layoutControlGroupInnenStunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            if (listeAussen is null) layoutControlGroupAußenStunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            else layoutControlGroupAußenStunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            if (listeMix is null) layoutControlGroupGesamtstunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            else layoutControlGroupGesamtstunden.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            layoutControl1.EndUpdate();
        }

        private AbrechnungsartBerechnung GetIdentAbrechnungsart(AbrechnungsartBerechnung berechnung)
        {
           string tagText = GetTagTextFromListeOrNull();
           
            if (!string.IsNullOrEmpty(tagText))
            {
                // The Tag is a dot-separated property path, and every segment except the last is
                // followed. For example, "A.B.C" reads property A, then B on that result, and
                // ignores C. A single segment returns `berechnung` unchanged.
                string[] props = tagText.Split(".".ToCharArray());

                for (var i = 0; i < props.Length - 1; i++)
                {
                    // Each followed segment must name a public property holding an
                    // `AbrechnungsartBerechnung`; otherwise `GetProperty` or the `as` cast yields
                    // null, and the next access throws.
                    berechnung = (berechnung.GetType().GetProperty(props[i]).GetValue(berechnung, null) as AbrechnungsartBerechnung);
                }
            }

            return berechnung;
        }

        private string GetTagTextFromListeOrNull()
        {
            string tag = GetTagFromListe()?.ToString();
            return string.IsNullOrEmpty(tag) ? null : tag;
        }
        
        private object GetTagFromListe()
        {
            object tag = null;

            // The first non-null list wins (Innen, then Aussen, then Mix), even if its Tag is
            // null.
            if (listeInnen != null)
            {
                tag = listeInnen.Tag;
            }
            else if (listeAussen != null)
            {
                tag = listeAussen.Tag;
            }
            else if (listeMix != null)
            {
                tag = listeMix.Tag;
            }

            return tag;
        }

        private bool IsHauptLeistung()
        {
            var tag = GetTagTextFromListeOrNull();
            
            // Without a Tag path the billing type counts as the main service.
            if (tag is null)
            {
                return true;
            }

            if (abrechnungsart.IsHauptLeistung)
            {
                return true;
            }

            var abrechnungsartLocal = abrechnungsart;
            string[] props = tag.Split(".".ToCharArray());

            // This walks the same path as `GetIdentAbrechnungsart` and returns true as soon as any
            // object along it is a main service.
            for (var i = 0; i < props.Length - 1; i++)
            {
                abrechnungsartLocal = (abrechnungsartLocal.GetType().GetProperty(props[i]).GetValue(abrechnungsartLocal, null) as AbrechnungsartBerechnung);

                if (abrechnungsartLocal.IsHauptLeistung)
                {
                    return true;
                }
            }

            return false;
        }

        private void setListe(MitarbeitergruppenListe srcListe, MitarbeitergruppenListe destListe, AbrechnungsartBerechnung abrechnungsart)
        {
            // A null source leaves the local list untouched, and its group is hidden.
            if (srcListe == null) return;

            destListe.Trupp = srcListe.Trupp;
            destListe.SetBerechnung(abrechnungsart);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Builds the layout: the grid on top, a splitter, then the Außen and Innen groups side by
        /// side in a two-column table, the Gesamt group below them, and OK/Cancel centred between
        /// two empty spaces.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagezeilenAuswahlForm));
            DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            simpleButtonCancel = new SimpleButton();
            simpleButtonOk = new SimpleButton();
            mitarbeitergruppenListeGesamt = new MitarbeitergruppenListe();
            mitarbeitergruppenListeAussenStunden = new MitarbeitergruppenListe();
            mitarbeitergruppenListeInnenStunden = new MitarbeitergruppenListe();
            gridControl1 = new Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupGesamtstunden = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroupAußenStunden = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupInnenStunden = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            optionGridView = new XtraGrid.OptionsGridViewExtender();
            splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupGesamtstunden).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupAußenStunden).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupInnenStunden).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonOk);
            layoutControl1.Controls.Add(mitarbeitergruppenListeGesamt);
            layoutControl1.Controls.Add(mitarbeitergruppenListeAussenStunden);
            layoutControl1.Controls.Add(mitarbeitergruppenListeInnenStunden);
            layoutControl1.Controls.Add(gridControl1);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1596, 77, 1435, 1225);
            layoutControl1.Root = layoutControlGroup1;
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(simpleButtonCancel, "simpleButtonCancel");
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.StyleController = layoutControl1;
            // 
            // simpleButtonOk
            // 
            resources.ApplyResources(simpleButtonOk, "simpleButtonOk");
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.StyleController = layoutControl1;
            // 
            // mitarbeitergruppenListeGesamt
            // 
            mitarbeitergruppenListeGesamt.Aussen = true;
            resources.ApplyResources(mitarbeitergruppenListeGesamt, "mitarbeitergruppenListeGesamt");
            mitarbeitergruppenListeGesamt.AutoSizeHeight = true;
            mitarbeitergruppenListeGesamt.DockManager = null;
            mitarbeitergruppenListeGesamt.EnableAnsichten = false;
            mitarbeitergruppenListeGesamt.Innen = true;
            mitarbeitergruppenListeGesamt.Name = "mitarbeitergruppenListeGesamt";
            mitarbeitergruppenListeGesamt.SelectParameter = null;
            // 
            // mitarbeitergruppenListeAussenStunden
            // 
            mitarbeitergruppenListeAussenStunden.Aussen = true;
            mitarbeitergruppenListeAussenStunden.AutoSizeHeight = true;
            mitarbeitergruppenListeAussenStunden.DockManager = null;
            mitarbeitergruppenListeAussenStunden.EnableAnsichten = false;
            resources.ApplyResources(mitarbeitergruppenListeAussenStunden, "mitarbeitergruppenListeAussenStunden");
            mitarbeitergruppenListeAussenStunden.Name = "mitarbeitergruppenListeAussenStunden";
            mitarbeitergruppenListeAussenStunden.SelectParameter = null;
            // 
            // mitarbeitergruppenListeInnenStunden
            // 
            mitarbeitergruppenListeInnenStunden.AutoSizeHeight = true;
            mitarbeitergruppenListeInnenStunden.DockManager = null;
            mitarbeitergruppenListeInnenStunden.EnableAnsichten = false;
            mitarbeitergruppenListeInnenStunden.Innen = true;
            resources.ApplyResources(mitarbeitergruppenListeInnenStunden, "mitarbeitergruppenListeInnenStunden");
            mitarbeitergruppenListeInnenStunden.Name = "mitarbeitergruppenListeInnenStunden";
            mitarbeitergruppenListeInnenStunden.SelectParameter = null;
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.Name = "gridControl1";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup4, layoutControlGroupGesamtstunden, emptySpaceItem1, emptySpaceItem2, layoutControlGroup2, layoutControlGroup3, splitterItem2 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(773, 831);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Size = new System.Drawing.Size(753, 267);
            resources.ApplyResources(layoutControlGroup4, "layoutControlGroup4");
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridControl1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(729, 222);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupGesamtstunden
            // 
            layoutControlGroupGesamtstunden.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem4 });
            layoutControlGroupGesamtstunden.Location = new System.Drawing.Point(0, 516);
            layoutControlGroupGesamtstunden.Name = "layoutControlGroupGesamtstunden";
            layoutControlGroupGesamtstunden.Size = new System.Drawing.Size(753, 269);
            resources.ApplyResources(layoutControlGroupGesamtstunden, "layoutControlGroupGesamtstunden");
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = mitarbeitergruppenListeGesamt;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(729, 224);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 785);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(287, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(523, 785);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(230, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem6, layoutControlItem5 });
            layoutControlGroup2.Location = new System.Drawing.Point(287, 785);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(236, 26);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = simpleButtonCancel;
            layoutControlItem6.Location = new System.Drawing.Point(117, 0);
            layoutControlItem6.MaxSize = new System.Drawing.Size(119, 26);
            layoutControlItem6.MinSize = new System.Drawing.Size(119, 26);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(119, 26);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = simpleButtonOk;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.MaxSize = new System.Drawing.Size(117, 26);
            layoutControlItem5.MinSize = new System.Drawing.Size(117, 26);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(117, 26);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroupAußenStunden, layoutControlGroupInnenStunden });
            layoutControlGroup3.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            layoutControlGroup3.Location = new System.Drawing.Point(0, 277);
            layoutControlGroup3.Name = "layoutControlGroup3";
            columnDefinition3.SizeType = SizeType.Percent;
            columnDefinition3.Width = 100D;
            columnDefinition4.SizeType = SizeType.Percent;
            columnDefinition4.Width = 100D;
            layoutControlGroup3.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] { columnDefinition3, columnDefinition4 });
            rowDefinition3.Height = 100D;
            rowDefinition3.SizeType = SizeType.Percent;
            layoutControlGroup3.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] { rowDefinition3 });
            layoutControlGroup3.Size = new System.Drawing.Size(753, 239);
            // 
            // layoutControlGroupAußenStunden
            // 
            layoutControlGroupAußenStunden.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3 });
            layoutControlGroupAußenStunden.Location = new System.Drawing.Point(0, 0);
            layoutControlGroupAußenStunden.Name = "layoutControlGroupAußenStunden";
            layoutControlGroupAußenStunden.Size = new System.Drawing.Size(376, 239);
            resources.ApplyResources(layoutControlGroupAußenStunden, "layoutControlGroupAußenStunden");
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = mitarbeitergruppenListeAussenStunden;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(352, 194);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroupInnenStunden
            // 
            layoutControlGroupInnenStunden.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2 });
            layoutControlGroupInnenStunden.Location = new System.Drawing.Point(376, 0);
            layoutControlGroupInnenStunden.Name = "layoutControlGroupInnenStunden";
            layoutControlGroupInnenStunden.OptionsTableLayoutItem.ColumnIndex = 1;
            layoutControlGroupInnenStunden.Size = new System.Drawing.Size(377, 239);
            resources.ApplyResources(layoutControlGroupInnenStunden, "layoutControlGroupInnenStunden");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = mitarbeitergruppenListeInnenStunden;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(353, 194);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // splitterItem2
            // 
            splitterItem2.AllowHotTrack = true;
            splitterItem2.Location = new System.Drawing.Point(0, 267);
            splitterItem2.Name = "splitterItem2";
            splitterItem2.Size = new System.Drawing.Size(753, 10);
            // 
            // TagezeilenAuswahlForm
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(layoutControl1);
            Name = "TagezeilenAuswahlForm";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupGesamtstunden).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupAußenStunden).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupInnenStunden).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem2).EndInit();
            ResumeLayout(false);

        }
        #endregion

        /// <returns>True, wenn mindestens eine Zeile existiert.</returns>
        public bool ExistRows()
        {
            // Because `DeleteFremdeBerechnungsRows` commits its deletions, this counts only the
            // rows that match this billing type.
            return stundenTableHelper.DataTable.Rows.Count > 0;
        }

        private DataRow[] getAuswahlRows()
        {
            List<DataRow> rows = new List<DataRow>();

            // DataView mit einem Filter, der zusätzliche Stunden (für FODIS1, FODIS2, FODIS und Übernahmeerfassung)
            // nicht sammelbetrag zuweist.
            IEnumerable<int> tätigkeitsartIds = GetZusätzlicheStundenTätigkeitsarten();
            // The sequence is lazy, so the `Join` here and the `Any` below each run the four
            // lookups again.
            string stätigkeitsartIds = string.Join(",", tätigkeitsartIds);
            DataView dv = new DataView(stundenTableHelper.DataTable);
            // With ids 3 and 7 the filter reads "[#Tätigkeitsart] not in (3,7)". An empty id list
            // yields no filter at all, since an empty "not in ()" would not be a valid expression.
            dv.RowFilter = tätigkeitsartIds.Any()
                ? "[#Tätigkeitsart] not in (" + stätigkeitsartIds + ")"
                : string.Empty;

            foreach (DataRowView drv in dv)
            {
                // Only rows whose `Auswahl` is exactly true are returned; DBNull is skipped.
                if (!true.Equals(drv["Auswahl"])) continue;

                rows.Add(drv.Row);
            }

            return rows.ToArray();
        }

        private IEnumerable<int> GetZusätzlicheStundenTätigkeitsarten()
        {
            return tätigkeitsarten.GetFodis1Tätigkeitsarten()
                .Concat(tätigkeitsarten.GetFodis2Tätigkeitsarten())
                .Concat(tätigkeitsarten.GetFodisTätigkeitsarten())
                .Concat(tätigkeitsarten.GetÜbernahmeerfassungTätigkeitsarten())
                .Cast<Tätigkeitsart>()
                .Select(tätigkeitsart => tätigkeitsart.Id);
        }

        private void Recalc()
        {
            // The same selected rows feed all three local lists, and each list sums them by its
            // own settings.
            DataRow[] rows = getAuswahlRows();

            addStundenRows(listeInnen, mitarbeitergruppenListeInnenStunden, rows);
            addStundenRows(listeAussen, mitarbeitergruppenListeAussenStunden, rows);
            addStundenRows(listeMix, mitarbeitergruppenListeGesamt, rows);
        }

        private void addStundenRows(MitarbeitergruppenListe srcListe, MitarbeitergruppenListe destListe, DataRow[] rows)
        {
            // Runs before the null check, so a missing source also clears the local list's
            // `BindValue`.
            destListe.BindValue = srcListe?.BindValue;

            if (srcListe == null) return;

            // Clearing first makes each recalculation replace the previous sums instead of adding
            // to them.
            destListe.ClearDauer();
            destListe.AddStunden(rows);
        }

        private void accept()
        {
            accept(listeInnen, mitarbeitergruppenListeInnenStunden);
            accept(listeAussen, mitarbeitergruppenListeAussenStunden);
            accept(listeMix, mitarbeitergruppenListeGesamt);

            // Stunden in KostatStunden übertragen, wenn: Option gesetzt, Hauptleistung.
            if (IsHauptLeistung() && inKostatStundenÜbertragen)
            {
                DataRow[] rows = getAuswahlRows();

                // Both lists are cleared even when nothing is selected, so an empty selection
                // leaves zero hours in them.
                koStatInnen.ClearDauer();
                koStatAussen.ClearDauer();

                if (rows.Length > 0)
                {
                    koStatInnen.AddStunden(rows, false); // ohne Berechnung
                    koStatAussen.AddStunden(rows, false); // ohne Berechnung
                }

                WriteValuesToList(koStatInnen);
                WriteValuesToList(koStatAussen);
            }
        }

        private void WriteValuesToList(MitarbeitergruppenListe list)
        {
            // Only the first binding is pushed to its data source; a list without bindings is left
            // as it is.
            if (list.DataBindings.Count > 0)
            {
                list.DataBindings[0].WriteValue();
            }
        }

        private void accept(MitarbeitergruppenListe srcListe, MitarbeitergruppenListe destListe)
        {
            if (srcListe is null) return;

            // The local list's value becomes the source list's value, which is then pushed through
            // its first binding. The source list must have at least one binding, or the index
            // throws.
            srcListe.BindValue = destListe.BindValue;
            srcListe.DataBindings[0].WriteValue();
        }
    }
}
