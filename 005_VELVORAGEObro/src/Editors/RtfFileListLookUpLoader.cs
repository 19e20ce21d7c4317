/*
 * Feeds lookup editors from an RtfFilelistModel. The editor displays the Name column and stores
 * the Pfad column, which holds a file's full path. The DisplayMember and ValueMember setters
 * discard their input, so these columns are fixed. Reading DataSource reaches the model's Table
 * getter, which scans the folders whenever the table is empty.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using System.Collections.Specialized;

namespace VELVORA.GEObüro.Editors
{
    public class RtfFileListLookUpLoader : IRepositoryItemLoader
    {
        readonly RtfFilelistModel filelistModel;

        protected RtfFilelistModel FilelistModel
        {
            get { return filelistModel; }
        }

        /// <summary>
        /// Always an empty collection here.
        /// </summary>
        public StringCollection ForeignColumns { get;  } = new StringCollection();

        public RtfFileListLookUpLoader(RtfFilelistModel filelistModel)
        {
            this.filelistModel = filelistModel;
        }

        #region IRepositoryItemLoader Members

        public object DataSource
        {
            get { return filelistModel.Table; }
        }

        public string DisplayMember
        {
            get { return "Name"; }
            set { }
        }

        public string ValueMember
        {
            get { return "Pfad"; }
            set { }
        }

        public VELVORA.Core.Data.LoaderModel Model
        {
            get { return filelistModel; }
            
        }

        public void AddEdit(DevExpress.XtraEditors.Repository.RepositoryItem editor)
        {
            // The cast throws for editors that are not lookup-based; empty NullText leaves the
            // editor blank when it has no value.
            var lookupEdit = (RepositoryItemLookUpEditBase)editor;
            lookupEdit.DataSource = DataSource;
            lookupEdit.DisplayMember = DisplayMember;
            lookupEdit.ValueMember = ValueMember;
            lookupEdit.NullText = "";
        }

        #endregion
    }
}
