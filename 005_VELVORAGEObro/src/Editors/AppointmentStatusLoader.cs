/*
 * Supplies a lookup editor with a fixed list of appointment status choices. The loader binds a
 * DevExpress lookup repository item to a two-column table: Wert holds the integer value of each
 * AppointmentStatusType and Name holds its label. The model fills the table on the first read of
 * Table and refills it when the LoaderModel base calls ReloadData.
 */
using System.Collections.Specialized;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Editors
{
    class AppointmentStatusLoader : IRepositoryItemLoader
    {
        private readonly AppointmentStatusModel appointmentStatusModel;

        #region ILoader Member
        /// <summary>
        /// Starts empty, and this class adds nothing to it.
        /// </summary>
        public StringCollection ForeignColumns { get; } = new StringCollection();

        public AppointmentStatusLoader()
        {
            appointmentStatusModel = new AppointmentStatusModel();
        }
        
        public object DataSource
        {
            get { return appointmentStatusModel.Table; }
        }

        /// <summary>
        /// The setter ignores assignments, so the display column stays Name, which must match the
        /// column created in AppointmentStatusModel.
        /// </summary>
        public string DisplayMember
        {
            get { return "Name"; }
            set { }
        }

        /// <summary>
        /// The setter ignores assignments, so values always come from the Wert column of the model
        /// table.
        /// </summary>
        public string ValueMember
        {
            get { return "Wert"; }
            set { }
        }

        public LoaderModel Model
        {
            get { return appointmentStatusModel; }
        }

        public void AddEdit(RepositoryItem editor)
        {
            // The cast throws InvalidCastException if the editor is not a lookup-type repository
            // item.
            RepositoryItemLookUpEditBase repository = (RepositoryItemLookUpEditBase)editor;
            repository.DataSource = DataSource;
            repository.DisplayMember = DisplayMember;
            repository.ValueMember = ValueMember;
            // An empty NullText leaves the editor blank rather than showing placeholder text when
            // no status is set.
            repository.NullText = "";
        }
        #endregion
    }

    class AppointmentStatusModel : LoaderModel
    {
        private const string nameColumn = "Name";
        private const string wertColumn = "Wert";
        private readonly DataTable table = new DataTable();

        public AppointmentStatusModel()
        {
            // Wert is declared as object, but AddRow only ever stores Int32 values in it.
            table.Columns.Add(wertColumn, typeof(object));
            table.Columns.Add(nameColumn, typeof(string));
        }

        public DataTable Table
        {
            get
            {
                // The first read fills the five rows; later reads return the same table as it is.
                if (table.Rows.Count == 0)
                    FillTable();
                return table;
            }
        }

        protected override void ReloadData()
        {
            // Clearing first keeps a reload from appending a second set of five rows.
            table.Clear();
            FillTable();
        }

        private void FillTable()
        {
            // The rows appear in the lookup list in the order of these calls.
            AddRow(ml.ml_string(5757, "Frei"), AppointmentStatusType.Free);
            AddRow(ml.ml_string(12313, "Zeitweise"), AppointmentStatusType.Tentative);
            AddRow(ml.ml_string(12314, "Gebucht"), AppointmentStatusType.Busy);
            AddRow(ml.ml_string(4826, "Abwesend"), AppointmentStatusType.OutOfOffice);
            AddRow(ml.ml_string(12315, "Arbeiten an anderer Stelle"), AppointmentStatusType.WorkingElsewhere);
        }

        private void AddRow(string name, object value)
        {
            DataRow dataRow = table.NewRow();
            dataRow[nameColumn] = name;
            // The enum is stored as its Int32 value, so the bound editor's EditValue is an int,
            // not the enum.
            dataRow[wertColumn] = System.Convert.ToInt32(value);
            table.Rows.Add(dataRow);
        }
    }
}
