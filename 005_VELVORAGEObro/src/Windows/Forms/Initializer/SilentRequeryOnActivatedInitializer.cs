/*
 * Refreshes a GBObjekt without user interaction when it becomes visible or its form is activated.
 * This happens only if it has no unsaved changes and the given check reports that a reload is
 * needed.
 */
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class SilentRequeryOnActivatedInitializer
    {
        private readonly GBObjekt gbObjekt;
        private readonly Func<bool> needsReload;

        public SilentRequeryOnActivatedInitializer(GBObjekt gbObjekt, Func<bool> needsReload)
        {
            this.gbObjekt = gbObjekt;
            this.needsReload = needsReload;

            gbObjekt.Load += ListeOnLoad;
        }

        /// <summary>
        /// Hooked to Load because the form is looked up here. The handler runs once and then
        /// unsubscribes.
        /// </summary>
        private void ListeOnLoad(object sender, EventArgs e)
        {
            gbObjekt.Load -= ListeOnLoad;
            Form form = gbObjekt.FindForm();
            gbObjekt.VisibleChanged += SilentReloadIfNeeded;
            form.Activated += SilentReloadIfNeeded;
            // Removes the Activated handler when the form is disposed.
            form.Disposed += (o, args) =>
            {
                form.Activated -= SilentReloadIfNeeded;
            };
        }

        private void SilentReloadIfNeeded(object sender, EventArgs e)
        {
            // Ordered so that needsReload is only asked when the control is visible and unchanged;
            // a control with changes is skipped.
            if (gbObjekt.Visible && !gbObjekt.HasChanges() && needsReload.Invoke())
            {
                gbObjekt.OnAktualisieren();
            }
        }
    }
}
