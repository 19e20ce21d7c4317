/*
 * A WinForms user control that lays out, through one DevExpress LayoutControl, the inputs for
 * entering a crew's working days. The left column holds a crew selector with an add button, a
 * from/to date pair, departure and return time fields and two skip checkboxes. The right column
 * holds two grids separated by a splitter, plus an order info field and two action buttons. The
 * control holds no logic of its own: the constructor builds everything through InitializeComponent
 * and sets the add button's icon, and each public property hands one designer-created field to the
 * surrounding code for binding and event handling. Each grid is paired with an
 * AutoGridColumnInitializer that is given the column names to drop and exposes the
 * AutoGridColumnManager read by two of the properties.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;

namespace VELVORA.GEObüro.TruppEingeben.Forms
{
  [SuppressMessage("Performance", "CA1812:Nicht instanziierte interne Klasse.", Justification = "Nur zu Entwurfszeit brauchbar.")]
  public class TruppEingebenControl : XtraUserControl
  {
    #region Public-Interface

    /// <summary>
    ///   <see cref="EditorWrapperControl"/> mit <see cref="DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit"/>
    ///   zur Auswahl der am <see cref="TerminkalenderDataSet.GBTruppRow"/> teilnehmenden
    ///   <see cref="TerminkalenderDataSet.GBMitarbeiterRow">Mitarbeiter</see>
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public Core.Forms.Editors.EditorWrapperControl EditorWrapperControlTrupp
    {
      // DebuggerStepThrough on this and every other getter lets the debugger step over these
      // one-line accessors, so stepping from calling code stays in the caller's logic.
      [DebuggerStepThrough]
      get { return editorWrapperControlTrupp; }
    }

    /// <summary>Bedienelement zur Eingabe des Startdatums</summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public Core.Forms.GBDateTimePicker DateEditVon
    {
      // Returns the picker labelled "Datum:" in the "Zeitbereich" group; its EditValue starts as
      // null, so callers must handle a missing start date.
      [DebuggerStepThrough]
      get { return gbDateTimePickerDatum; }
    }

    /// <summary>Bedienelement zur Eingabe des Enddatums</summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public Core.Forms.GBDateTimePicker DateEditBis
    {
      // Returns the picker labelled "bis:" directly below the start date; it also starts with a
      // null EditValue until the user picks a date.
      [DebuggerStepThrough]
      get { return gbDateTimePickerDatumBis; }
    }

    /// <summary>Bedienelement zur Eingabe der Abfahrtszeit der <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see> beim Start im Büro</summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public DevExpress.XtraEditors.TextEdit TextEditAbfahrt
    {
      // Unlike the return field, this editor keeps the default null-input setting;
      // InitializeComponent sets AllowNullInput only on textEditRückkehr.
      [DebuggerStepThrough]
      get { return textEditAbfahrt; }
    }

    /// <summary>Bedienelement zur Eingabe der Ankunftszeit der <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see> am Ende zurück im Büro</summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public DevExpress.XtraEditors.TextEdit TextEditRückkehr
    {
      // InitializeComponent sets AllowNullInput to DefaultBoolean.False here, so the editor does
      // not let the user enter a null value.
      [DebuggerStepThrough]
      get { return textEditRückkehr; }
    }

    /// <summary>
    ///   <see cref="GridControl"/> zur Anzeige und Editierung der <see cref="TerminkalenderDataSet.GBTagestammRow">Tageszeiten der
    ///   Mitarbeiter</see> bzw. <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see>
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public GridControl GridControlTagestamm
    {
      // Sits in the upper right "Mitarbeiter" group; gridViewTagestamm is its MainView and the
      // only view in its ViewCollection.
      [DebuggerStepThrough]
      get { return gridControlTagestamm; }
    }

    /// <summary>
    ///   <see cref="GridControl"/> zur Anzeige und Editierung der <see cref="TerminkalenderDataSet.GBTagezeileRow">Tätigkeiten der
    ///   Mitarbeiter</see> bzw. <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see>
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public GridControl GridControlTagezeile
    {
      // Sits in the lower "Tätigkeiten" group; splitterItem1 lies between the two grids, so users
      // can shift height from one to the other.
      [DebuggerStepThrough]
      get { return gridControlTagezeile; }
    }

    /// <summary>
    ///   Entwurfszeit-Eigenschaft stellt den <see cref="GridView"/>
    ///   für die am <see cref="GridControlTagestamm"/> angezeigten Tageszeiten
    ///   der <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see> bzw. der
    ///   einzelnen <see cref="TerminkalenderDataSet.GBMitarbeiterRow">Mitarbeiter</see> zur Verfügung
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public GridView GridViewTagestamm
    {
      // The view shows a new-item row at the bottom and focuses it automatically, hides the group
      // panel, and has ColumnAutoWidth turned off, so columns keep their own widths and the grid
      // scrolls horizontally instead of squeezing them.
      [DebuggerStepThrough]
      get { return gridViewTagestamm; }
    }

    /// <summary>
    ///   Entwurfszeit-Eigenschaft stellt den <see cref="GridView"/>
    ///   für die am <see cref="GridControlTagezeile"/> angezeigten
    ///   <see cref="TerminkalenderDataSet.GBTagezeileRow">Tätigkeiten der Mitarbeiter</see>
    ///    bzw. <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see> zur Verfügung
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public GridView GridViewTagezeile
    {
      // Configured with the same options as GridViewTagestamm: new-item row at the bottom with
      // auto focus, no group panel, no automatic column width.
      [DebuggerStepThrough]
      get { return gridViewTagezeile; }
    }

    /// <summary>Hinzufügen-Knopf für weitere <see cref="TerminkalenderDataSet.GBMitarbeiterRow">Mitarbeiter im Trupp</see></summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public SimpleButton ButtonAddTrupp
    {
      // The button is fixed at 24 by 24 pixels by equal minimum and maximum sizes and carries the
      // tooltip "Trupp hinzufügen"; its image is assigned in the constructor, not in
      // InitializeComponent.
      [DebuggerStepThrough]
      get { return simpleButtonAddTrupp; }
    }

    /// <summary>Eingabe-Knopf für die zu erzeugende <see cref="TerminkalenderDataSet.GBNebenkostenRow">Nebenkosten</see></summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public SimpleButton ButtonNebenkosten
    {
      // Width is pinned to 140 pixels by equal minimum and maximum widths, and the button sits
      // beside ButtonEingabeWiederholen below the activities grid.
      [DebuggerStepThrough]
      get { return simpleButtonNebenkosten; }
    }

    /// <summary>Knopf zum Wiederholen der Eingabe</summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public SimpleButton ButtonEingabeWiederholen
    {
      [DebuggerStepThrough]
      get { return simpleButtonEingabeWiederholen; }
    }

    /// <summary>
    ///   Entwurfszeit-Eigenschaft stellt den <see cref="AutoGridColumnInitializer"/> für die am
    ///   <see cref="GridControlTagestamm"/> angezeigten
    ///   <see cref="TerminkalenderDataSet.GBTruppRow">Trupps</see> zur Verfügung
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public AutoGridColumnInitializer AutoGridColumnManagerInitializerTagestamm
    {
      // Bound to gridControlTagestamm and told to remove the column named "Id".
      [DebuggerStepThrough]
      get { return autoGridColumnInitializerTagestamm; }
    }

    /// <summary>
    ///  Entwurfszeit-Eigenschaft stellt den <see cref="AutoGridColumnInitializer"/> für die am
    ///   <see cref="GridControlTagezeile"/> angezeigten
    ///   <see cref="TerminkalenderDataSet.GBTagezeileRow">Tageszeiten</see> zur Verfügung
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public AutoGridColumnInitializer AutoGridColumnManagerInitializerTagezeile
    {
      // Bound to gridControlTagezeile and given nine column names to remove, among them "Id",
      // "Datum", "Kosten" and "MitarbeiterId".
      [DebuggerStepThrough]
      get { return autoGridColumnInitializerTagezeile; }
    }

    /// <summary>
    ///   Liefert den AutoGridColumnManager für den <see cref="GridViewTagestamm"/>
    ///   via <see cref="AutoGridColumnManagerInitializerTagestamm"/>.<see cref="AutoGridColumnInitializer.AutoGridColumnManager"/>
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public VELVORA.Core.Forms.AutoGridColumnManager AutoGridColumnManagerTagestamm
    {
      // Reads the manager from the initializer on every access; nothing is cached in this control,
      // so the value is whatever the initializer holds at that moment.
      [DebuggerStepThrough]
      get { return autoGridColumnInitializerTagestamm.AutoGridColumnManager; }
    }

    /// <summary>
    ///   Liefert den AutoGridColumnManager für den <see cref="GridViewTagezeile"/>
    ///   via <see cref="AutoGridColumnManagerInitializerTagezeile"/>.<see cref="AutoGridColumnInitializer.AutoGridColumnManager"/>
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public VELVORA.Core.Forms.AutoGridColumnManager AutoGridColumnManagerTagezeile
    {
      // Reads the manager from the Tagezeile initializer on every access, without caching.
      [DebuggerStepThrough]
      get { return autoGridColumnInitializerTagezeile.AutoGridColumnManager; }
    }

    /// <summary>
    ///   DevExpress Textfeld für die Abbildung des Auftragtyps (Übersicht-Infos)
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch kennzeichnen", Justification = "Entwurfsabhängig")]
    public TextEdit TextEditAuftragInfo
    {
      // The editor is set to ReadOnly and shown without a caption directly below the activities
      // grid.
      [DebuggerStepThrough]
      get { return textEditAuftragInfo; }
    }

    /// <summary>
    ///   Template-Control
    /// </summary>
    public ToolTipController ToolTipController
    {
      // toolTipController1 is created with the components container, so it is disposed together
      // with that container in Dispose; this file does not attach it to any control.
      [DebuggerStepThrough]
      get { return toolTipController1; }
    }

    /// <summary>
    ///  Checkbox Feiertage überspringen
    /// </summary>
    public VELVORA.Core.Forms.Controls.GBCheckBox GBCheckBoxFeiertageÜberspringen
    {
      [DebuggerStepThrough]
      get
      {
        // Starts unchecked and has ThreeState switched off, so it only toggles between two states.
        return this.gbCheckBoxFeiertageÜberspringen;
      }
    }

    /// <summary>
    ///  Checkbox Tage ohne Sollstunden überspringen
    /// </summary>
    public VELVORA.Core.Forms.Controls.GBCheckBox GBCheckBoxTageOhneSollstundenÜberspringen
    {
      [DebuggerStepThrough]
      get
      {
        // Starts unchecked with ThreeState off; it sits below the holiday checkbox in the
        // "Tageszettel erzeugen" group.
        return this.gbCheckBoxTageOhneSollstundenÜberspringen;
      }
    }


    #endregion

    #region Boilerplate

    /// <summary>Ctor</summary>
    public TruppEingebenControl()
    {
      // Every field is null until InitializeComponent has run, so it must come before the button
      // is touched below.
      InitializeComponent();
      // The icon comes from the resource assembly and is assigned only when DesignMode is false.
      if (!DesignMode)
      {
        simpleButtonAddTrupp.ImageOptions.Image = VELVORA.Ressource.Icons16.Plus_16x16;
      }
    }

    #endregion

    /// <inheritdoc/>
    protected override void Dispose([SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "Relevant in Designertypen")] bool disposing)
    {
      // Only the container is disposed here; the container owns toolTipController1.
      if (disposing && components != null)
      {
        components.Dispose();
      }

      // The base call disposes the child controls, including layoutControl1 and the editors and
      // grids hosted inside it.
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary>
    /// Container passed to the ToolTipController constructor; disposing it in Dispose also disposes
    /// the tooltip controller.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private DevExpress.XtraGrid.GridControl gridControlTagezeile;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewTagezeile;
    private DevExpress.XtraGrid.GridControl gridControlTagestamm;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewTagestamm;
    private DevExpress.XtraEditors.TextEdit textEditRückkehr;
    private DevExpress.XtraEditors.TextEdit textEditAbfahrt;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraLayout.SplitterItem splitterItem1;
    private AutoGridColumnInitializer autoGridColumnInitializerTagestamm;
    private AutoGridColumnInitializer autoGridColumnInitializerTagezeile;
    private DevExpress.XtraEditors.SimpleButton simpleButtonEingabeWiederholen;
    private DevExpress.XtraEditors.SimpleButton simpleButtonNebenkosten;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    private Core.Forms.Editors.EditorWrapperControl editorWrapperControlTrupp;
    private Core.Forms.GBDateTimePicker gbDateTimePickerDatumBis;
    private Core.Forms.GBDateTimePicker gbDateTimePickerDatum;
    private DevExpress.XtraEditors.SimpleButton simpleButtonAddTrupp;
    private DevExpress.XtraLayout.SplitterItem splitterItem2;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private LayoutControlGroup layoutControlGroup3;
    private LayoutControlItem layoutControlItem4;
    private LayoutControlItem layoutControlItem3;
    private LayoutControlGroup layoutControlGroup4;
    private LayoutControlItem layoutControlItem13;
    private LayoutControlItem layoutControlItem14;
    private LayoutControlGroup layoutControlGroup5;
    private LayoutControlItem layoutControlItem7;
    private LayoutControlItem layoutControlItem1;
    private DevExpress.XtraEditors.TextEdit textEditAuftragInfo;
    private LayoutControlItem layoutControlItem2;
    private DevExpress.Utils.ToolTipController toolTipController1;
    /// <summary>
    /// Declared protected, unlike the other fields, so derived controls can reach this checkbox
    /// directly as well as through its property.
    /// </summary>
    protected Core.Forms.Controls.GBCheckBox gbCheckBoxTageOhneSollstundenÜberspringen;
    protected Core.Forms.Controls.GBCheckBox gbCheckBoxFeiertageÜberspringen;
    private LayoutControlGroup layoutControlGroup6;
    private LayoutControlItem layoutControlItem8;
    private LayoutControlItem layoutControlItem9;

    /// <summary>
    /// Builds every control and layout item, then brackets the configuration with
    /// BeginInit/SuspendLayout and the matching EndInit/ResumeLayout calls, so DevExpress
    /// components apply their properties in one batch and layout runs once at the end. A new
    /// control needs both a Controls.Add on layoutControl1 and a LayoutControlItem pointing to it;
    /// otherwise it is not arranged by the layout.
    /// </summary>
    [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Vom Designer generierter Code")]
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      gbCheckBoxTageOhneSollstundenÜberspringen = new VELVORA.Core.Forms.Controls.GBCheckBox();
      gbCheckBoxFeiertageÜberspringen = new VELVORA.Core.Forms.Controls.GBCheckBox();
      textEditAuftragInfo = new DevExpress.XtraEditors.TextEdit();
      simpleButtonAddTrupp = new DevExpress.XtraEditors.SimpleButton();
      gbDateTimePickerDatumBis = new Core.Forms.GBDateTimePicker();
      gbDateTimePickerDatum = new Core.Forms.GBDateTimePicker();
      editorWrapperControlTrupp = new Core.Forms.Editors.EditorWrapperControl();
      simpleButtonEingabeWiederholen = new DevExpress.XtraEditors.SimpleButton();
      simpleButtonNebenkosten = new DevExpress.XtraEditors.SimpleButton();
      gridControlTagezeile = new DevExpress.XtraGrid.GridControl();
      gridViewTagezeile = new DevExpress.XtraGrid.Views.Grid.GridView();
      gridControlTagestamm = new DevExpress.XtraGrid.GridControl();
      gridViewTagestamm = new DevExpress.XtraGrid.Views.Grid.GridView();
      textEditRückkehr = new DevExpress.XtraEditors.TextEdit();
      textEditAbfahrt = new DevExpress.XtraEditors.TextEdit();
      Root = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
      layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
      layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
      emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
      autoGridColumnInitializerTagestamm = new AutoGridColumnInitializer();
      autoGridColumnInitializerTagezeile = new AutoGridColumnInitializer();
      toolTipController1 = new ToolTipController(components);
      ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
      layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)gbCheckBoxTageOhneSollstundenÜberspringen.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)gbCheckBoxFeiertageÜberspringen.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)textEditAuftragInfo.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)gridControlTagezeile).BeginInit();
      ((System.ComponentModel.ISupportInitialize)gridViewTagezeile).BeginInit();
      ((System.ComponentModel.ISupportInitialize)gridControlTagestamm).BeginInit();
      ((System.ComponentModel.ISupportInitialize)gridViewTagestamm).BeginInit();
      ((System.ComponentModel.ISupportInitialize)textEditRückkehr.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)textEditAbfahrt.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
      ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)splitterItem2).BeginInit();
      SuspendLayout();
      // 
      // layoutControl1
      // 
      layoutControl1.AllowCustomization = false;
      layoutControl1.Controls.Add(gbCheckBoxTageOhneSollstundenÜberspringen);
      layoutControl1.Controls.Add(gbCheckBoxFeiertageÜberspringen);
      layoutControl1.Controls.Add(textEditAuftragInfo);
      layoutControl1.Controls.Add(simpleButtonAddTrupp);
      layoutControl1.Controls.Add(gbDateTimePickerDatumBis);
      layoutControl1.Controls.Add(gbDateTimePickerDatum);
      layoutControl1.Controls.Add(editorWrapperControlTrupp);
      layoutControl1.Controls.Add(simpleButtonEingabeWiederholen);
      layoutControl1.Controls.Add(simpleButtonNebenkosten);
      layoutControl1.Controls.Add(gridControlTagezeile);
      layoutControl1.Controls.Add(gridControlTagestamm);
      layoutControl1.Controls.Add(textEditRückkehr);
      layoutControl1.Controls.Add(textEditAbfahrt);
      layoutControl1.Dock = DockStyle.Fill;
      layoutControl1.Location = new Point(0, 0);
      layoutControl1.Name = "layoutControl1";
      layoutControl1.Root = Root;
      layoutControl1.Size = new Size(839, 536);
      layoutControl1.TabIndex = 0;
      layoutControl1.Text = "layoutControl1";
      // 
      // gbCheckBoxTageOhneSollstundenÜberspringen
      // 
      gbCheckBoxTageOhneSollstundenÜberspringen.Checked = false;
      gbCheckBoxTageOhneSollstundenÜberspringen.Location = new Point(24, 328);
      gbCheckBoxTageOhneSollstundenÜberspringen.Name = "gbCheckBoxTageOhneSollstundenÜberspringen";
      gbCheckBoxTageOhneSollstundenÜberspringen.Properties.Caption = "Tage ohne Sollstunden überspringen";
      gbCheckBoxTageOhneSollstundenÜberspringen.Properties.ValueGrayed = false;
      gbCheckBoxTageOhneSollstundenÜberspringen.Size = new Size(208, 20);
      gbCheckBoxTageOhneSollstundenÜberspringen.StyleController = layoutControl1;
      gbCheckBoxTageOhneSollstundenÜberspringen.TabIndex = 18;
      gbCheckBoxTageOhneSollstundenÜberspringen.ThreeState = false;
      gbCheckBoxTageOhneSollstundenÜberspringen.UseVisualStyleBackColor = false;
      // 
      // gbCheckBoxFeiertageÜberspringen
      // 
      gbCheckBoxFeiertageÜberspringen.Checked = false;
      gbCheckBoxFeiertageÜberspringen.Location = new Point(24, 304);
      gbCheckBoxFeiertageÜberspringen.Name = "gbCheckBoxFeiertageÜberspringen";
      gbCheckBoxFeiertageÜberspringen.Properties.Caption = "Feiertage überspringen";
      gbCheckBoxFeiertageÜberspringen.Properties.ValueGrayed = false;
      gbCheckBoxFeiertageÜberspringen.Size = new Size(208, 20);
      gbCheckBoxFeiertageÜberspringen.StyleController = layoutControl1;
      gbCheckBoxFeiertageÜberspringen.TabIndex = 17;
      gbCheckBoxFeiertageÜberspringen.ThreeState = false;
      gbCheckBoxFeiertageÜberspringen.UseVisualStyleBackColor = false;
      // 
      // textEditAuftragInfo
      // 
      textEditAuftragInfo.Location = new Point(270, 466);
      textEditAuftragInfo.Name = "textEditAuftragInfo";
      textEditAuftragInfo.Properties.ReadOnly = true;
      textEditAuftragInfo.Size = new Size(545, 20);
      textEditAuftragInfo.StyleController = layoutControl1;
      textEditAuftragInfo.TabIndex = 16;
      // 
      // simpleButtonAddTrupp
      // 
      simpleButtonAddTrupp.Location = new Point(208, 45);
      simpleButtonAddTrupp.MaximumSize = new Size(24, 24);
      simpleButtonAddTrupp.MinimumSize = new Size(24, 24);
      simpleButtonAddTrupp.Name = "simpleButtonAddTrupp";
      simpleButtonAddTrupp.Size = new Size(24, 24);
      simpleButtonAddTrupp.StyleController = layoutControl1;
      simpleButtonAddTrupp.TabIndex = 1;
      simpleButtonAddTrupp.ToolTip = "Trupp hinzufügen";
      // 
      // gbDateTimePickerDatumBis
      // 
      gbDateTimePickerDatumBis.EditValue = null;
      gbDateTimePickerDatumBis.Location = new Point(84, 142);
      gbDateTimePickerDatumBis.Name = "gbDateTimePickerDatumBis";
      gbDateTimePickerDatumBis.Size = new Size(148, 20);
      gbDateTimePickerDatumBis.StyleController = layoutControl1;
      gbDateTimePickerDatumBis.TabIndex = 3;
      // 
      // gbDateTimePickerDatum
      // 
      gbDateTimePickerDatum.EditValue = null;
      gbDateTimePickerDatum.Location = new Point(84, 118);
      gbDateTimePickerDatum.Name = "gbDateTimePickerDatum";
      gbDateTimePickerDatum.Size = new Size(148, 20);
      gbDateTimePickerDatum.StyleController = layoutControl1;
      gbDateTimePickerDatum.TabIndex = 2;
      // 
      // editorWrapperControlTrupp
      // 
      editorWrapperControlTrupp.Location = new Point(84, 45);
      editorWrapperControlTrupp.MaximumSize = new Size(0, 22);
      editorWrapperControlTrupp.MinimumSize = new Size(120, 22);
      editorWrapperControlTrupp.Name = "editorWrapperControlTrupp";
      editorWrapperControlTrupp.ResolveName = "GBTrupp";
      editorWrapperControlTrupp.Size = new Size(120, 22);
      editorWrapperControlTrupp.TabIndex = 0;
      // 
      // simpleButtonEingabeWiederholen
      // 
      simpleButtonEingabeWiederholen.Location = new Point(414, 490);
      simpleButtonEingabeWiederholen.MaximumSize = new Size(140, 0);
      simpleButtonEingabeWiederholen.MinimumSize = new Size(140, 0);
      simpleButtonEingabeWiederholen.Name = "simpleButtonEingabeWiederholen";
      simpleButtonEingabeWiederholen.Size = new Size(140, 22);
      simpleButtonEingabeWiederholen.StyleController = layoutControl1;
      simpleButtonEingabeWiederholen.TabIndex = 13;
      simpleButtonEingabeWiederholen.Text = "Eingabe wiederholen";
      // 
      // simpleButtonNebenkosten
      // 
      simpleButtonNebenkosten.Location = new Point(270, 490);
      simpleButtonNebenkosten.MaximumSize = new Size(140, 0);
      simpleButtonNebenkosten.MinimumSize = new Size(140, 0);
      simpleButtonNebenkosten.Name = "simpleButtonNebenkosten";
      simpleButtonNebenkosten.Size = new Size(140, 22);
      simpleButtonNebenkosten.StyleController = layoutControl1;
      simpleButtonNebenkosten.TabIndex = 12;
      simpleButtonNebenkosten.Text = "Nebenkosten";
      // 
      // gridControlTagezeile
      // 
      gridControlTagezeile.Location = new Point(270, 282);
      gridControlTagezeile.MainView = gridViewTagezeile;
      gridControlTagezeile.Name = "gridControlTagezeile";
      gridControlTagezeile.Size = new Size(545, 180);
      gridControlTagezeile.TabIndex = 9;
      gridControlTagezeile.ViewCollection.AddRange(new BaseView[] { gridViewTagezeile });
      // 
      // gridViewTagezeile
      // 
      gridViewTagezeile.GridControl = gridControlTagezeile;
      gridViewTagezeile.Name = "gridViewTagezeile";
      gridViewTagezeile.OptionsNavigation.AutoFocusNewRow = true;
      gridViewTagezeile.OptionsView.ColumnAutoWidth = false;
      gridViewTagezeile.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
      gridViewTagezeile.OptionsView.ShowGroupPanel = false;
      // 
      // gridControlTagestamm
      // 
      gridControlTagestamm.Location = new Point(270, 45);
      gridControlTagestamm.MainView = gridViewTagestamm;
      gridControlTagestamm.Name = "gridControlTagestamm";
      gridControlTagestamm.Size = new Size(545, 178);
      gridControlTagestamm.TabIndex = 8;
      gridControlTagestamm.ViewCollection.AddRange(new BaseView[] { gridViewTagestamm });
      // 
      // gridViewTagestamm
      // 
      gridViewTagestamm.GridControl = gridControlTagestamm;
      gridViewTagestamm.Name = "gridViewTagestamm";
      gridViewTagestamm.OptionsNavigation.AutoFocusNewRow = true;
      gridViewTagestamm.OptionsView.ColumnAutoWidth = false;
      gridViewTagestamm.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
      gridViewTagestamm.OptionsView.ShowGroupPanel = false;
      // 
      // textEditRückkehr
      // 
      textEditRückkehr.Location = new Point(84, 235);
      textEditRückkehr.Name = "textEditRückkehr";
      textEditRückkehr.Properties.AllowNullInput = DefaultBoolean.False;
      textEditRückkehr.Size = new Size(148, 20);
      textEditRückkehr.StyleController = layoutControl1;
      textEditRückkehr.TabIndex = 5;
      // 
      // textEditAbfahrt
      // 
      textEditAbfahrt.Location = new Point(84, 211);
      textEditAbfahrt.Name = "textEditAbfahrt";
      textEditAbfahrt.Size = new Size(148, 20);
      textEditAbfahrt.StyleController = layoutControl1;
      textEditAbfahrt.TabIndex = 4;
      // 
      // Root
      // 
      Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
      Root.GroupBordersVisible = false;
      Root.Items.AddRange(new BaseLayoutItem[] { layoutControlGroup1, layoutControlGroup2, splitterItem1, layoutControlGroup5, layoutControlGroup4, layoutControlGroup3, layoutControlGroup6, emptySpaceItem1, splitterItem2 });
      Root.Name = "Root";
      Root.Size = new Size(839, 536);
      Root.TextVisible = false;
      // 
      // layoutControlGroup1
      // 
      layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem5 });
      layoutControlGroup1.Location = new Point(246, 0);
      layoutControlGroup1.Name = "layoutControlGroup1";
      layoutControlGroup1.Size = new Size(573, 227);
      layoutControlGroup1.Text = "Mitarbeiter";
      // 
      // layoutControlItem5
      // 
      layoutControlItem5.Control = gridControlTagestamm;
      layoutControlItem5.Location = new Point(0, 0);
      layoutControlItem5.Name = "layoutControlItem5";
      layoutControlItem5.Size = new Size(549, 182);
      layoutControlItem5.TextSize = new Size(0, 0);
      layoutControlItem5.TextVisible = false;
      // 
      // layoutControlGroup2
      // 
      layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem6, layoutControlItem11, layoutControlItem12, emptySpaceItem4, layoutControlItem2 });
      layoutControlGroup2.Location = new Point(246, 237);
      layoutControlGroup2.Name = "layoutControlGroup2";
      layoutControlGroup2.Size = new Size(573, 279);
      layoutControlGroup2.Text = "Tätigkeiten";
      // 
      // layoutControlItem6
      // 
      layoutControlItem6.Control = gridControlTagezeile;
      layoutControlItem6.Location = new Point(0, 0);
      layoutControlItem6.Name = "layoutControlItem6";
      layoutControlItem6.Size = new Size(549, 184);
      layoutControlItem6.TextSize = new Size(0, 0);
      layoutControlItem6.TextVisible = false;
      // 
      // layoutControlItem11
      // 
      layoutControlItem11.Control = simpleButtonNebenkosten;
      layoutControlItem11.Location = new Point(0, 208);
      layoutControlItem11.Name = "layoutControlItem11";
      layoutControlItem11.Size = new Size(144, 26);
      layoutControlItem11.TextSize = new Size(0, 0);
      layoutControlItem11.TextVisible = false;
      // 
      // layoutControlItem12
      // 
      layoutControlItem12.Control = simpleButtonEingabeWiederholen;
      layoutControlItem12.Location = new Point(144, 208);
      layoutControlItem12.Name = "layoutControlItem12";
      layoutControlItem12.Size = new Size(144, 26);
      layoutControlItem12.TextSize = new Size(0, 0);
      layoutControlItem12.TextVisible = false;
      // 
      // emptySpaceItem4
      // 
      emptySpaceItem4.AllowHotTrack = false;
      emptySpaceItem4.Location = new Point(288, 208);
      emptySpaceItem4.Name = "emptySpaceItem4";
      emptySpaceItem4.Size = new Size(261, 26);
      emptySpaceItem4.TextSize = new Size(0, 0);
      // 
      // layoutControlItem2
      // 
      layoutControlItem2.Control = textEditAuftragInfo;
      layoutControlItem2.Location = new Point(0, 184);
      layoutControlItem2.Name = "layoutControlItem2";
      layoutControlItem2.Size = new Size(549, 24);
      layoutControlItem2.TextSize = new Size(0, 0);
      layoutControlItem2.TextVisible = false;
      // 
      // splitterItem1
      // 
      splitterItem1.AllowHotTrack = true;
      splitterItem1.Location = new Point(246, 227);
      splitterItem1.Name = "splitterItem1";
      splitterItem1.Size = new Size(573, 10);
      // 
      // layoutControlGroup5
      // 
      layoutControlGroup5.Items.AddRange(new BaseLayoutItem[] { layoutControlItem7, layoutControlItem1 });
      layoutControlGroup5.Location = new Point(0, 0);
      layoutControlGroup5.Name = "layoutControlGroup5";
      layoutControlGroup5.Size = new Size(236, 73);
      layoutControlGroup5.Text = "Mitarbeiter hinzufügen";
      // 
      // layoutControlItem7
      // 
      layoutControlItem7.Control = editorWrapperControlTrupp;
      layoutControlItem7.Location = new Point(0, 0);
      layoutControlItem7.Name = "layoutControlItem7";
      layoutControlItem7.Size = new Size(184, 28);
      layoutControlItem7.Text = "Trupp:";
      layoutControlItem7.TextSize = new Size(48, 13);
      // 
      // layoutControlItem1
      // 
      layoutControlItem1.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
      layoutControlItem1.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
      layoutControlItem1.Control = simpleButtonAddTrupp;
      layoutControlItem1.Location = new Point(184, 0);
      layoutControlItem1.Name = "layoutControlItem1";
      layoutControlItem1.Size = new Size(28, 28);
      layoutControlItem1.TextSize = new Size(0, 0);
      layoutControlItem1.TextVisible = false;
      // 
      // layoutControlGroup4
      // 
      layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] { layoutControlItem13, layoutControlItem14 });
      layoutControlGroup4.Location = new Point(0, 73);
      layoutControlGroup4.Name = "layoutControlGroup4";
      layoutControlGroup4.Size = new Size(236, 93);
      layoutControlGroup4.Text = "Zeitbereich";
      // 
      // layoutControlItem13
      // 
      layoutControlItem13.Control = gbDateTimePickerDatum;
      layoutControlItem13.Location = new Point(0, 0);
      layoutControlItem13.Name = "layoutControlItem13";
      layoutControlItem13.Size = new Size(212, 24);
      layoutControlItem13.Text = "Datum:";
      layoutControlItem13.TextSize = new Size(48, 13);
      // 
      // layoutControlItem14
      // 
      layoutControlItem14.Control = gbDateTimePickerDatumBis;
      layoutControlItem14.Location = new Point(0, 24);
      layoutControlItem14.Name = "layoutControlItem14";
      layoutControlItem14.Size = new Size(212, 24);
      layoutControlItem14.Text = "bis:";
      layoutControlItem14.TextSize = new Size(48, 13);
      // 
      // layoutControlGroup3
      // 
      layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { layoutControlItem4, layoutControlItem3 });
      layoutControlGroup3.Location = new Point(0, 166);
      layoutControlGroup3.Name = "layoutControlGroup3";
      layoutControlGroup3.Size = new Size(236, 93);
      layoutControlGroup3.Text = "Außendienst";
      // 
      // layoutControlItem4
      // 
      layoutControlItem4.Control = textEditRückkehr;
      layoutControlItem4.Location = new Point(0, 24);
      layoutControlItem4.Name = "layoutControlItem4";
      layoutControlItem4.Size = new Size(212, 24);
      layoutControlItem4.Text = "Rückkehr:";
      layoutControlItem4.TextSize = new Size(48, 13);
      // 
      // layoutControlItem3
      // 
      layoutControlItem3.Control = textEditAbfahrt;
      layoutControlItem3.Location = new Point(0, 0);
      layoutControlItem3.Name = "layoutControlItem3";
      layoutControlItem3.Size = new Size(212, 24);
      layoutControlItem3.Text = "Abfahrt:";
      layoutControlItem3.TextSize = new Size(48, 13);
      // 
      // layoutControlGroup6
      // 
      layoutControlGroup6.Items.AddRange(new BaseLayoutItem[] { layoutControlItem8, layoutControlItem9 });
      layoutControlGroup6.Location = new Point(0, 259);
      layoutControlGroup6.Name = "layoutControlGroup6";
      layoutControlGroup6.Size = new Size(236, 93);
      layoutControlGroup6.Text = "Tageszettel erzeugen";
      // 
      // layoutControlItem8
      // 
      layoutControlItem8.Control = gbCheckBoxFeiertageÜberspringen;
      layoutControlItem8.Location = new Point(0, 0);
      layoutControlItem8.Name = "layoutControlItem8";
      layoutControlItem8.Size = new Size(212, 24);
      layoutControlItem8.TextSize = new Size(0, 0);
      layoutControlItem8.TextVisible = false;
      // 
      // layoutControlItem9
      // 
      layoutControlItem9.Control = gbCheckBoxTageOhneSollstundenÜberspringen;
      layoutControlItem9.Location = new Point(0, 24);
      layoutControlItem9.Name = "layoutControlItem9";
      layoutControlItem9.Size = new Size(212, 24);
      layoutControlItem9.TextSize = new Size(0, 0);
      layoutControlItem9.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      emptySpaceItem1.AllowHotTrack = false;
      emptySpaceItem1.Location = new Point(0, 352);
      emptySpaceItem1.Name = "emptySpaceItem1";
      emptySpaceItem1.Size = new Size(236, 164);
      emptySpaceItem1.TextSize = new Size(0, 0);
      // 
      // splitterItem2
      // 
      splitterItem2.AllowHotTrack = true;
      splitterItem2.Location = new Point(236, 0);
      splitterItem2.Name = "splitterItem2";
      splitterItem2.Size = new Size(10, 516);
      // 
      // autoGridColumnInitializerTagestamm
      // 
      autoGridColumnInitializerTagestamm.ColumnNamesToRemove = new string[] { "Id" };
      autoGridColumnInitializerTagestamm.GridControl = gridControlTagestamm;
      // 
      // autoGridColumnInitializerTagezeile
      // 
      autoGridColumnInitializerTagezeile.ColumnNamesToRemove = new string[] { "Datum", "abgerechnet", "_Kosten", "Kosten", "Id", "MitarbeiterGruppeAbrechnenAlsId", "MitarbeiterId", "Privat", "Außerorts" };
      autoGridColumnInitializerTagezeile.GridControl = gridControlTagezeile;
      // 
      // TruppEingebenControl
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(layoutControl1);
      Name = "TruppEingebenControl";
      Size = new Size(839, 536);
      ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
      layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)gbCheckBoxTageOhneSollstundenÜberspringen.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)gbCheckBoxFeiertageÜberspringen.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)textEditAuftragInfo.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)gridControlTagezeile).EndInit();
      ((System.ComponentModel.ISupportInitialize)gridViewTagezeile).EndInit();
      ((System.ComponentModel.ISupportInitialize)gridControlTagestamm).EndInit();
      ((System.ComponentModel.ISupportInitialize)gridViewTagestamm).EndInit();
      ((System.ComponentModel.ISupportInitialize)textEditRückkehr.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)textEditAbfahrt.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)Root).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
      ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
      ((System.ComponentModel.ISupportInitialize)splitterItem2).EndInit();
      ResumeLayout(false);
    }

    #endregion
  }
}
