/*
 * Switches DevExpress painting to GDI+ for the lifetime of the object. The constructor saves the
 * current XPaint and then forces GDI+, and Dispose() restores the saved paint, so it fits a using
 * block around printing.
 */
using DevExpress.Utils.Paint;
using System;

namespace VELVORA.Core.Forms.Initializer {
    public class GridControlActivateGdiPlusForPrintingInitializer : IDisposable {
        private XPaint xpaint;
        private bool disposed;

        public GridControlActivateGdiPlusForPrintingInitializer() {
            xpaint = XPaint.GetCurrentPaint();
            XPaint.ForceGDIPlusPaint();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The saved paint is restored only on an explicit Dispose(). The finalizer just sets the
        /// flag, and a second Dispose() does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed && disposing) {
                XPaint.RestorePaint(xpaint);
            }
            disposed = true;
        }

        ~GridControlActivateGdiPlusForPrintingInitializer() {
            Dispose(false);
        }
    }
}
