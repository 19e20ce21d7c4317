/*
 * Holds the editor factory and the per-job-type column lists used to build the detail view.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Editors;

namespace VELVORA.GEObüro.GeoMap
{
    public partial class GeoMapDetailControl : XtraUserControl
    {
        private readonly GBEditorFactory editorFactory = new GBEditorFactory();
        /// <summary>
        /// Keyed by Auftragsart ID and filled by the constructor outside design mode; it stays null
        /// in design mode.
        /// </summary>
        private Dictionary<int, List<string>> hiddenAuftragsdaten;
    }
}
