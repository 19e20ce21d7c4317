/*
 * Reloads a grid's data once when its form is activated again after the first activation. The
 * first Activated event only marks the form as opened, and the next activation with a data source
 * triggers LoadData(true).
 */
using System.Windows.Forms;


namespace VELVORA.Core.Forms.Behaviors
{
    public class ReloadGridColumnsOnFormActivated
    {
        /// <summary>
        /// Null before any activation, true after the first, false once the reload has run.
        /// </summary>
        private bool? isOpenedFirstTime;
        private readonly AutoGridColumnInitializerCore autoGridColumnInitializerCore;

        public ReloadGridColumnsOnFormActivated(Form form, AutoGridColumnInitializerCore autoGridColumnInitializerCore)
        {
            this.autoGridColumnInitializerCore = autoGridColumnInitializerCore;
            form.Activated += form_Activated;
        }

        private void form_Activated(object sender, System.EventArgs e)
        {
            // Sequence: first activation null→true; the next one with a DataSource loads and sets
            // false; later ones do nothing. If DataSource is null, the flag stays true and the
            // next activation retries.
            if (isOpenedFirstTime == true && autoGridColumnInitializerCore.GridControl.DataSource != null)
            {
                autoGridColumnInitializerCore.LoadData(true);
                isOpenedFirstTime = false;
            }
            else if (!isOpenedFirstTime.HasValue)
            {
                isOpenedFirstTime = true;
            }
        }
    }
}
