/*
 * Picks the file-type icon for a document in a grid lookup editor. The icon is drawn as the
 * hyperlink variant unless the document's ID is among the print-document IDs. Those IDs are loaded
 * in the constructor and again on each Reload, so icons reflect the list as of the last load.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms.Editors.Configurators;

namespace VELVORA.GEObüro.Editors
{
    class DokumentImageProvider : IImageProvider
    {        
        private IEnumerable<int> druckDokumentIDs;
        protected readonly GridLookUpEditBaseDataTableAdapter gridLookUpEditBaseDataTableAdapter = new GridLookUpEditBaseDataTableAdapter();

        public DokumentImageProvider()
        {
            Reload();
        }

        public void Reload()
        {
            // ToList materialises the IDs now, not at each Contains call in GetImage.
            druckDokumentIDs = DokumentenManagement.Instance.DokumentRepository.GetDruckDokumentIds().ToList();
        }

        public Image GetImage(RepositoryItem item, object value)
        {
            Image image = null;
            if (value != null)
            {
                DataRow row = gridLookUpEditBaseDataTableAdapter.GetRow(item, value);
                if (row != null)
                {                    
                    string type = row["Dokumenttyp"] as string;
                    // Rows without a Dokumenttyp string get no image.
                    if (type != null)
                    {
                        // The unboxing cast requires the ID column to hold an int.
                        bool asHyperlink = !druckDokumentIDs.Contains((int)row["ID"]);
                        image = IconReader.GetFileTypeImage(type, asHyperlink);
                    }
                }
            }

            return image;
        }
    }
}
