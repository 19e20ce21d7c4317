/*
 * Loads lookup data and then adds an Image column, filling it from an image provider for each
 * row's ID. AddEdit must register the lookup editor before the model raises Loaded, or loading
 * fails with an ArgumentException. Each load rebuilds the Image column from scratch, after first
 * asking the provider to reload.
 */
using System;
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
    public class ImageRepositoryItemLoader : LookUpEditLoader
    {
        private readonly IImageProvider imageProvider;
        private RepositoryItemLookUpEditBase lookup;
        private const string imageColumn = "Image";

        public ImageRepositoryItemLoader(DataTableModel dataTableModel, IImageProvider imageProvider)
            : base(dataTableModel)
        {
            this.imageProvider = imageProvider;
            
            // Subscribed in the constructor, so the first load after construction already depends
            // on AddEdit having run.
            Model.Loaded += Model_Loaded;
        }

        private void Model_Loaded(object sender, EventArgs e)
        {
            if (lookup == null)
            {
                throw new ArgumentException($"Bitte rufen Sie zuerst {nameof(IRepositoryItemAdapter.Initialize)} " +
                                            $"im {nameof(IRepositoryItemAdapter)} oder AdjustColumns im AutoGridColumnManager auf, " +
                                            $"bevor Sie die Daten laden.");
            }
            
            // The editor's data source must be a DataView, or this cast throws.
            DataView dataView = (DataView)lookup.DataSource;
            if (dataView.Table.Columns.Contains(imageColumn))
            {
                // Dropping the column left by a previous load avoids a duplicate-name failure when
                // the column is added again on reload.
                dataView.Table.Columns.Remove(imageColumn);
            }

            var imageColumnData = dataView.Table.Columns.Add(imageColumn, typeof(Image));
            imageProvider.Reload();
            foreach (DataRow row in dataView.Table.Rows)
            {
                // Every row needs a non-null int ID, or the unboxing throws.
                var id = (int)row["ID"];
                row[imageColumn] = imageProvider.GetImage(lookup, id);
            }

            // Marked read-only only after the loop, because the values above could not be written
            // once the column is read-only.
            imageColumnData.ReadOnly = true;
            imageColumnData.Caption = string.Empty;
        }

        public override void AddEdit(RepositoryItem editor)
        {
            base.AddEdit(editor);

            // Stores the editor whose data source the Loaded handler reads, and a later call
            // replaces it.
            lookup = (RepositoryItemLookUpEditBase) editor;
        }
    }
}
