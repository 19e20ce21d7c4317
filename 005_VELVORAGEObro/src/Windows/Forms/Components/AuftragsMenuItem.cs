/*
 * Provides the Auftrag ID a menu item acts on. An explicitly set ID wins; otherwise the ID comes
 * from the active document form's object control, and -1 means none was found.
 */
using System;
using NLog;
using DevExpress.XtraBars;
using DevExpress.LookAndFeel;

using VELVORA.Core;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	public class AuftragsMenuItem: MdiControlMenuItem
	{
		private static Logger Logger = LogManager.GetCurrentClassLogger();

		public AuftragsMenuItem(string text) : base(text)
		{
		}
		
		private int auftragId = -1;

		public int AuftragId
		{
			get
			{
				// -1 means "not set", so every read asks the active document again; setting -1
				// returns the item to this mode.
				int ret = auftragId == -1 ? GetCurrentAuftragsId() : auftragId;
				LogWriter.Trace(Logger, this, string.Format("ID={0}", ret), null, nameof(AuftragId));

				return ret;
			}
			set
			{
				LogWriter.Trace(Logger, this, string.Format("ID={0}", value), null, nameof(AuftragId));
				auftragId = value;
			}
		}
		
		private int GetCurrentAuftragsId()
		{
			return GetCurrentAuftragIdFrom(DocumentActivationMonitor.ActiveDocumentForm as FormDetail);
		}

		private int GetCurrentAuftragIdFrom(FormDetail form)
		{
			if (form == null) return -1;
			
			IAuftragControl ac = form.ObjektControl as IAuftragControl;
			if (ac != null)
				return ac.GetID();
			
			return -1;
		}

		public static int GetLastAuftragsID()
		{
			// Reads the most recent "Auftrag" history entry; it returns -1 when there is no
			// history or the entry is not a ComboItem.
			VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem item = GEObüroMain.History?.GetLast("Auftrag") as VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
			if (item == null)
				return -1;
			return Convert.ToInt32(item.Wert);
		}
	}
}
