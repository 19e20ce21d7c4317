/*
 * Two grid pieces for time-clock status. GBComboboxZeiterfassungStatus offers the STATUS values
 * Abwesend, Busy and Anwesend with icons and serves as the Status column editor. StatusListe is a
 * read-only list that can highlight the current row and hides the manuell column. It also cancels
 * form opening from the employee combo and carries its sort column and order in Settings, so a
 * later load can restore them.
 */
namespace VELVORA.Zeiterfassung.Windows.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Drawing;
    using Core.Forms.Components;
    using Core.Forms.Controls;
    using VELVORA.GEObüro.Windows.Forms.Controls;
    using VELVORA.GEObüro.ML;
    using VELVORA.GEObüro.Windows.Forms.Components;

    public class GBComboboxZeiterfassungStatus : PredefinedImageComboBox
    {
        public GBComboboxZeiterfassungStatus()
            : base()
        {
            // Item captions come from the STATUS type converter and values are the enum's ints, so
            // the combo matches integer Status columns.
            TypeConverter tc = TypeDescriptor.GetConverter(STATUS.Abwesend);
            Items.Add(new PredefinedImageComboBoxItem(tc.ConvertToString(STATUS.Abwesend), (int)STATUS.Abwesend, VELVORA.Ressource.Icons16.status_red_16x16));
            Items.Add(new PredefinedImageComboBoxItem(tc.ConvertToString(STATUS.Busy), (int)STATUS.Busy, VELVORA.Ressource.Icons16.status_yellow_16x16));
            Items.Add(new PredefinedImageComboBoxItem(tc.ConvertToString(STATUS.Anwesend), (int)STATUS.Anwesend, VELVORA.Ressource.Icons16.Tick_16x16));
            MergeDisplayTable(typeof(bool));
        }
    }

	public class StatusListe : VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe
	{
        private bool selectRow;
        private string sortColumn;
        private CustomDataGridColumnStyle mitarbeiterColumnStyle;
        public CustomDataGridColumnStyle MitarbeiterColumnStyle
        {
            get { return this.mitarbeiterColumnStyle; }
        }

        /// <summary>
        /// Settings is stored as an array of type name, base settings, sort column and sort order.
        /// Reading it captures the grid's current sort first.
        /// </summary>
        public override object Settings
        {
            get
            {
                sortColumn = DataGrid.LastSortedColumn;
                sortOrder = DataGrid.LastSortOrder;
                return new object[] { GetType().Name, base.Settings, sortColumn, sortOrder };
            }
            set
            {
                object[] objects = value as object[];
                // Only arrays that start with this type's name are unpacked; any other value goes
                // unchanged to the base. When the fourth entry is not a SortOrder, the current
                // order is kept.
                if (objects != null && objects.Length > 0 && objects[0].Equals(GetType().Name))
                {
                    base.Settings = objects[1];
                    sortColumn = (string)objects[2];
                    if (objects[3] is SortOrder)
                        sortOrder = (SortOrder)objects[3];
                }
                else
                {
                    base.Settings = value;
                }
            }
        }


        public StatusListe()
            : this(true)
        {
        }

        private SortOrder sortOrder = SortOrder.Ascending;

        /// <summary>
        /// Editing, adding, deleting and multi-select are turned off. With selectRow set, mouse and
        /// key releases on the grid select the current row.
        /// </summary>
        public StatusListe(bool selectRow)
        {
            base.ReadOnly = true;

            // zur Sicherheit
            this.Grid.AllowDelete = false;
            this.Grid.AllowNew = false;

            this.DataGrid.MultiSelect = false;

            if (selectRow)
            {
                this.DataGrid.MouseUp += new MouseEventHandler(datagrid_MouseUp);
                this.DataGrid.KeyUp += new KeyEventHandler(datagrid_KeyUp);
                this.selectRow = true;
            }
        }

		#region Initialisierungen
        /// <summary>
        /// Returns null for manuell without calling the base. Status, Datum and Uhrzeit get their
        /// own styles and widths before the base call. Info and #Mitarbeiter are widened
        /// afterwards, and the #Mitarbeiter style is kept in MitarbeiterColumnStyle.
        /// </summary>
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // manuell ist eigetnlich nur dazu da, um den Status anzuzeigen.
            // wurde der zeitpunkt mal verändert, ist es das Aktuelle für den Mitarbeiter. Man kann die Uhr
            // sozusagen einfach hin- und herstellen
            if (c.ColumnName == "manuell") return null;

            switch (c.ColumnName)
            {
                case "Status":
                    cs = new GBDataGridImageColumnStyle(new GBComboboxZeiterfassungStatus());
                    break;

                // gibt es nur, damit man serverseitig sortieren kann.
                case "Datum":
                    cs = new GBDataGridDateTimeColumn();
                    cs.Width = 60;
                    break;

                case "Uhrzeit":
                    cs = new Core.Forms.Components.DataGridTimeColumn();
                    cs.Width = 40;
                    break;
            }

            cs = base.CreateColumnStyle(c, cs);

            switch (c.ColumnName)
            {
                case "Info":
                    cs.Width = 200;
                    break;

                // Attaches the handler that cancels ComboboxTypFormOpening every time.
                case "#Mitarbeiter":
                    ((DataGridComboBoxColumn)cs).ComboboxTypFormOpening += new CancelEventHandler(StatusListe_ComboboxTypFormOpening);
                    mitarbeiterColumnStyle = cs;
                    cs.Width = 200;
                    break;
            }

            return cs;
        }
		#endregion

        #region SelectEventArgs e
        /// <summary>
        /// After loading, the current row is selected when selectRow is set. A sort column restored
        /// from Settings is applied if the first table style contains it, then cleared so it is
        /// applied only once.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            base.SetSelect(e);

            if (selectRow) datagrid_RowChanged(this, EventArgs.Empty);
            if (sortColumn != null && this.DataGrid.TableStyles.Count > 0
                && this.DataGrid.TableStyles[0].GridColumnStyles.Contains(sortColumn))
            {
                this.DataGrid.Sort(this.DataGrid.TableStyles[0].GridColumnStyles[sortColumn], sortOrder);
                sortColumn = null;
            }
        }
		#endregion

        #region Eventhandler
        private void StatusListe_ComboboxTypFormOpening(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Selects the current row so it shows highlighted. A CurrentRowIndex of -1 means no row,
        /// and then nothing happens.
        /// </summary>
        private void datagrid_RowChanged(object sender, System.EventArgs e)
        {
            if (this.DataGrid.CurrentRowIndex > -1)
            {
                this.DataGrid.Select(this.DataGrid.CurrentRowIndex);
            }
        }

        private void datagrid_MouseUp(object sender, MouseEventArgs e)
        {
            datagrid_RowChanged(sender, e);
        }

        private void datagrid_KeyUp(object sender, KeyEventArgs e)
        {
            datagrid_RowChanged(sender, e);
        }
		#endregion

		#region designer
		/* Required by Windows Form Designer */
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // StatusListe
            // 
            this.Name = "StatusListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

    }
}
