/*
 * Opens a detail form named "Scan" and returns the file name that its scan control reports,
 * keeping the given button disabled while the form runs. If creating the form throws, the
 * exception is only logged at debug level and the result stays null.
 */
using System;
using System.Windows.Forms;

using NLog;

using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.Ressource;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class ScanControl : GBObjekt
	{
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public ScanControl()
        {
        }

        protected string scan(GBButton scannen)
        {
            string fileName = null;
            // Disabling first keeps a second scan from being started while the form is open.
            scannen.Enabled = false;

            FormDetail fd = null;
            try
            {
                fd = FormDetail.CreateFormDetail("Scan", null, null, "Scan", -1, false);
            }
            catch (Exception ex)
            {
                //lassen wir dann halt und ignorieren es
                LogWriter.Debug(Logger, this, (string)null, ex, "scan");
            }
            if (fd != null)
            {
                // The cast expects the "Scan" form's object control to be a GBScan.
                GBScan gbscan = (GBScan)fd.ObjektControl;
                if (gbscan.FileName != null)
                {
                    fileName = gbscan.FileName;
                }
            }
            scannen.Enabled = true;
            return fileName;
        }
	}
}
