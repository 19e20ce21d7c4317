/*
 * Adds two menu buttons to the main form. The first is enabled or disabled from the Exist() result
 * of a Lizenzbestimmungen resolved through IoC. That state is set only when
 * ToggleMenuItemLizenzbestimmungen runs. The second logs its click and then starts a hotline call.
 */
using Autofac;
using DevExpress.XtraBars;
using VELVORA.Core.BL;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Access;
using VELVORA.Core.Data.Access.OleDb;
using VELVORA.Core.Data.Access.SQLite;
using VELVORA.Core.Data.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.Core.Schema;
using VELVORA.Core.Translations;
using VELVORA.Core.Windows.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Comparers;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.OleDb.Builder;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Schema;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Windows.Forms.Geder;
using VELVORA.GEObüro.Windows.Forms.Wizards.Angebot;
using VELVORA.Terminkalender;

namespace VELVORA.GEObüro.Windows.Forms
{
    #region GeoburoMain

    /// <summary>
    /// Das Hauptformular des GEObüros.
    /// </summary>
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region Fields

        private BarButtonItem barButtonItemLizenzbestimmungen;
        private BarButtonItem barButtonItemHotline;

        #endregion //Fields

        #region Private Methods

        /// <summary>
        /// This must run after barButtonItemLizenzbestimmungen is assigned, or setting Enabled
        /// throws a NullReferenceException. The button stays as set until this method is called
        /// again.
        /// </summary>
        private void ToggleMenuItemLizenzbestimmungen()
        {
            var lizenzbestimmungen = IoC.Resolve<Lizenzbestimmungen>();
            barButtonItemLizenzbestimmungen.Enabled = lizenzbestimmungen.Exist();
        }

        private void barButtonItemHotline_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Logging comes before Start, so the click is recorded even if starting the call
            // throws.
            LogToTrimbleEventOpen(barButtonItemHotline);

            // Each click builds a new HotlineCall from the current GBForm.GEObüroParameter and
            // GBDB.Instance values.
            var hotline = new HotlineCall(GBForm.GEObüroParameter, GBDB.Instance);
            hotline.Start();
        }

        #endregion //private Methods
    }

    #endregion //GeoburoMain
}
