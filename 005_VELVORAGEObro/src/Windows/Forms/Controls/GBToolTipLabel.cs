/*
 * Supplies the tooltip text for a label: inside a detail form showing a GBObjekt with a current
 * element, it names the form and the element ID; otherwise it falls back to the label's own text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBToolTipLabel : GBLabel, IToolTipData
    {
        public Size GetSize(Point pt)
        {
            return new Size();
        }

        public String GetToolTipText(Point pt)
        {
            if (FindForm() is FormDetail detail && detail.ObjektControl is GBObjekt && detail.ObjektController.CurrentElem != null)
            {
                String s = detail.Text + " ID: " + detail.ObjektController.CurrentElem.ElementId;

                // Timing lines are appended only while the static FormDetail.ActiveStopwatch flag
                // is set.
                if (FormDetail.ActiveStopwatch)
                {
                    s += String.Format("\r\nZeit für Fenster öffnen: {0} s\r\nZeit für Daten laden: {1} s\r\n",
                        detail.TimeForShow, detail.TimeForLoad);
                }

                return s;
            }

            return Text;
        }
    }
}
