using System;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using NLog;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    /// <summary>
    /// Menuitem, für Menues die Aufträge öffnen oder deren Outlook-E-Mails erstellen. 
    /// 
    /// Der Id-Wert kann bei der Ableitung vom Programmierer gesetzt werden. Wenn kein Wert existiert,
    /// dann wird ein Wert versucht vom Aktive-Window mit GetCurrentAuftragsId() zu ermitteln.
    /// Wenn hier auch kein Wert existiert, ist der Wert = -1
    /// </summary>
    public class AuftragsMenuItem : MdiControlMenuItem
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private int auftragId = -1;

        public AuftragsMenuItem(string text) : base(text)
        {
        }

        /// <summary>
        /// Gibt die AuftragsId zurück.
        /// Falls die AuftragId nicht gesetzt wurde, wird versucht die AuftragsId
        /// aus dem aktiven Fenster zu ermitteln.
        /// </summary>
        public int AuftragId
        {
            get
            {
                // -1 means unset. The active window is queried again on every read, and assigning
                // -1 restores that lookup.
                int id = (this.auftragId == -1) ? this.GetCurrentAuftragsId() : this.auftragId;
                LogWriter.Trace(Logger, this, String.Format("ID={0}", id));
                return id;
            }
            set
            {
                LogWriter.Trace(Logger, this, String.Format("ID={0}", value));
                this.auftragId = value;
            }
        }

        private int GetCurrentAuftragsId()
        {
            FormDetail formDetail = GEObüroMain.gbform.ActiveMdiForm as FormDetail;

            // An id comes only from a detail window with a non-empty ID whose control implements
            // IAuftragControl. Otherwise the result is -1.
            if (formDetail != null && !String.IsNullOrEmpty(formDetail.ID))
            {
                if (formDetail.ObjektControl is IAuftragControl)
                { return ((IAuftragControl)formDetail.ObjektControl).GetID(); }
            }

            return -1;
        }

        public static int GetLastAuftragsID()
        {
            // A null History gives null and so -1. The cast throws if Wert is not a boxed int.
            object lastAuftrag = GEObüroMain.History?.GetLast("Auftrag");
            if (lastAuftrag is BaseComboBox.ComboItem lastAuftragsitem)
            { return (int)lastAuftragsitem.Wert; }
            return -1;
        }
    }
}
