/*
 * Builds the trip editor entirely in code. A participant grid fills the control, a two-column
 * table of label and editor pairs is docked above it, and a bar manager adds a bar at the top. The
 * control binds no data and handles no events itself. Its editors, grid, column initializer and
 * bar are reached only through get-only properties that are set once in the constructor.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Dienstreisen.Forms
{
    /// <summary>
    /// Edits one business trip: its date, district, times, kind, order, instrument, version,
    /// vehicle and the kilometres and flags of a private vehicle, and below them the grid of its
    /// participants with the bar of saved views.
    /// </summary>
    public class DienstreiseBearbeitenControl : XtraUserControl
    {
        /// <summary>
        /// With two columns, each Feld call fills one row, with the label on the left and the
        /// editor on the right. The table adds rows as controls come in, and AutoSize makes its
        /// height follow them.
        /// </summary>
        private readonly TableLayoutPanel felder = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        private readonly BarManager barManager;

        public DienstreiseBearbeitenControl()
        {
            Name = "DienstreiseBearbeitenControl";
            // The view is made first so that it can be set as the grid's MainView. The GridView
            // and GridControl properties below expose this same pair.
            GridView = new GridView { Name = "gridViewTeilnehmer" };
            GridControl = new GridControl { Name = "gridControlTeilnehmer", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializerTeilnehmer = new AutoGridColumnInitializer { GridControl = GridControl };
            // The grid is added before the field table. WinForms docks controls from the end of
            // the Controls collection first, so the table takes the top and the grid fills what is
            // left. In the reverse order the grid would lie partly under the table.
            Controls.Add(GridControl);

            // The order of the Feld calls is the order of the rows from top to bottom.
            Feld("Datum", GBDateTimePickerDatum = new GBDateTimePicker { Name = "gbDateTimePickerDatum" });
            Feld("Gemarkung", EditorWrapperControlGemarkung = new EditorWrapperControl { Name = "editorWrapperControlGemarkung" });
            Feld("Beginn", TextEditBeginn = new TextEdit { Name = "textEditBeginn" });
            Feld("Ende", TextEditEnde = new TextEdit { Name = "textEditEnde" });
            Feld("Reiseart", EditorWrapperControlReiseart = new EditorWrapperControl { Name = "editorWrapperControlReiseart" });
            Feld("Auftrag", EditorWrapperControlAuftrag = new EditorWrapperControl { Name = "editorWrapperControlAuftrag" });
            Feld("Instrument", EditorWrapperControlInstrument = new EditorWrapperControl { Name = "editorWrapperControlInstrument" });
            Feld("Version", ImageComboBoxEditVersion = new ImageComboBoxEdit { Name = "imageComboBoxEditVersion" });
            Feld("Kraftfahrzeug", EditorWrapperControlFahrzeug = new EditorWrapperControl { Name = "editorWrapperControlFahrzeug" });
            Feld("Begründung", EditorWrapperControlBegründung = new EditorWrapperControl { Name = "editorWrapperControlBegründung" });
            Feld("Fachamtskennnummer", EditorWrapperControlFachamtskennnummer = new EditorWrapperControl { Name = "editorWrapperControlFachamtskennnummer" });
            Feld("Km privat", TextEditKmPrivat = new TextEdit { Name = "textEditKmPrivat" });
            Feld("Km unbefestigte Straßen", TextEditKmUnbefestigteStraßen = new TextEdit { Name = "textEditKmUnbefestigteStraßen" });
            // The empty label keeps the label and editor pattern, so the check box lands in the
            // editor column. Without it, every later label and editor would swap columns.
            Feld("", GBCheckBoxGepäckVorhanden = new GBCheckBox { Name = "gbCheckBoxGepäckVorhanden", Text = "Gepäck" });
            Feld("", GBCheckBoxErheblichesDienstlichesInteresse = new GBCheckBox { Name = "gbCheckBoxErheblichesDienstlichesInteresse", Text = "Erhebliches dienstliches Interesse" });
            Feld("Bemerkung", MemoEditBemerkung = new MemoEdit { Name = "memoEditBemerkung", Height = 60 });
            Feld("", SimpleButtonDuplizieren = new SimpleButton { Name = "simpleButtonDuplizieren", Text = "Duplizieren" });
            Controls.Add(felder);

            barManager = new BarManager { Form = this };
            // Docked at the top of this control through the manager, whose Form was set to this
            // control on the line before.
            BarAnsichten = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        /// <summary>
        /// Sets Dock to Fill before adding, so the editor stretches over its cell. The label is
        /// anchored left and keeps the width of its text.
        /// </summary>
        private void Feld(string text, Control editor)
        {
            editor.Dock = DockStyle.Fill;
            felder.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            felder.Controls.Add(editor);
        }

        public GBDateTimePicker GBDateTimePickerDatum { get; }

        public EditorWrapperControl EditorWrapperControlGemarkung { get; }

        public TextEdit TextEditBeginn { get; }

        public TextEdit TextEditEnde { get; }

        public EditorWrapperControl EditorWrapperControlReiseart { get; }

        public EditorWrapperControl EditorWrapperControlAuftrag { get; }

        public EditorWrapperControl EditorWrapperControlInstrument { get; }

        public ImageComboBoxEdit ImageComboBoxEditVersion { get; }

        public EditorWrapperControl EditorWrapperControlFahrzeug { get; }

        public EditorWrapperControl EditorWrapperControlBegründung { get; }

        public EditorWrapperControl EditorWrapperControlFachamtskennnummer { get; }

        public TextEdit TextEditKmPrivat { get; }

        public TextEdit TextEditKmUnbefestigteStraßen { get; }

        public GBCheckBox GBCheckBoxGepäckVorhanden { get; }

        public GBCheckBox GBCheckBoxErheblichesDienstlichesInteresse { get; }

        public MemoEdit MemoEditBemerkung { get; }

        public SimpleButton SimpleButtonDuplizieren { get; }

        public Bar BarAnsichten { get; }

        public GridControl GridControl { get; }

        public GridView GridView { get; }

        public AutoGridColumnInitializer AutoGridColumnInitializerTeilnehmer { get; }

        /// <summary>
        /// Read through the initializer on each access, not stored here.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManagerTeilnehmer => AutoGridColumnInitializerTeilnehmer.AutoGridColumnManager;
    }
}
