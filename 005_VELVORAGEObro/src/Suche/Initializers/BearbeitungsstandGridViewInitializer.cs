/*
 * Prepares the grid that edits processing-state rows. New rows are added at the bottom, and
 * sorting and automatic column widths are turned off. Rows can be deleted by key, and cells are
 * made read-only according to the policy manager. Each time the data source changes, two columns
 * get new captions, three columns get enum combo-box editors and all columns are best-fitted. That
 * handler needs the columns "#Adresse", "#Vorgangsart#Full", "Verknüpfung", "Zeitbereich" and
 * "Status" in every data source.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Suche.Enums;
using VELVORA.GEObüro.Suche.Policies;

namespace VELVORA.GEObüro.Suche.Initializers
{
    internal class BearbeitungsstandGridViewInitializer
    {
        public BearbeitungsstandGridViewInitializer(GridView gridView, BearbeitungsstandPolicyManager bearbeitungsstandPolicyManager)
        {
            gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsCustomization.AllowSort = false;

            new GridControlDeleteRowsByKeyInitializer(gridView.GridControl);
            new ReadonlyCellInitializer(gridView, bearbeitungsstandPolicyManager);

            // The work is deferred to DataSourceChanged because the columns exist only once data
            // is bound, and they are recreated on each rebind.
            gridView.DataSourceChanged += (sender, args) =>
                                          {
                                              RenameColumns(gridView);
                                              InitRepositoryItems(gridView);
                                              gridView.BestFitColumns();
                                          };
        }

        private void RenameColumns(GridView gridView)
        {
            gridView.Columns["#Adresse"].Caption = "Adressat";
            gridView.Columns["#Vorgangsart#Full"].Caption = "Vorgangsart";
        }

        private void InitRepositoryItems(GridView gridView)
        {
            var verknüpfungComboBox = CreateRepositoryItemFor(typeof(Verknüpfung));
            var zeitbereichComboBox = CreateRepositoryItemFor(typeof(Zeitbereich));
            var comboBoxStatus = CreateRepositoryItemFor(typeof(Status));
            comboBoxStatus.Sorted = true;

            gridView.Columns["Verknüpfung"].ColumnEdit = verknüpfungComboBox;
            gridView.Columns["Zeitbereich"].ColumnEdit = zeitbereichComboBox;
            gridView.Columns["Status"].ColumnEdit = comboBoxStatus;
        }

        /// <summary>
        /// Fills an image combo box with the enum's values. It sets DropDownRows to the number of
        /// values, so the whole list shows without scrolling.
        /// </summary>
        private RepositoryItemComboBox CreateRepositoryItemFor(System.Type enumType)
        {
            var comboBox = new RepositoryItemImageComboBox();
            comboBox.AddEnum(enumType, true);
            comboBox.DropDownRows = System.Enum.GetValues(enumType).Length;
            return comboBox;
        }
    }
}
