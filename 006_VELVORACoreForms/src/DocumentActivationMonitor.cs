/*
 * Tracks which document form was activated last, in a static property shared by every monitor
 * instance. Each DocumentActivate event logs the form's name and overwrites that property.
 * Activations of the MDI parent are only logged.
 */
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using NLog;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class DocumentActivationMonitor {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static Form ActiveDocumentForm { get; private set; } = null;

        public static Form GetFormFromActiveDocument(TabbedView tabbedView) {
            // Falls back to the active floating document when no docked document is active.
            // Returns null if neither has one.
            return tabbedView.ActiveDocument?.Form
                ?? tabbedView.ActiveFloatDocument?.Form;
        }

        public DocumentActivationMonitor(DocumentManager documentManager) {
            documentManager.DocumentActivate += DocumentManager_DocumentActivate;

            // Requires the document manager to have an MDI parent, since it is dereferenced here.
            documentManager.MdiParent.Activated += MdiParent_Activated;
        }

        private void MdiParent_Activated(object sender, EventArgs e) {
            LogWriter.Trace(Logger, this, (string)null, null, nameof(MdiParent_Activated));
        }

        private void DocumentManager_DocumentActivate(object sender, DocumentEventArgs e) {
            LogWriter.Trace(Logger, this, e?.Document?.Form?.Name, null, nameof(DocumentManager_DocumentActivate));
            // The last activation wins, and a document without a form sets the value to null.
            ActiveDocumentForm = e.Document?.Form;        
        }
    }
}
