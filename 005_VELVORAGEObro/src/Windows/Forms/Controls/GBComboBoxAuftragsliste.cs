/*
 * Shows lists of type Auftragsliste and hides names that start with an underscore, except the
 * underscore name of the current user. GetSelectAuftragsIDs needs an int selection.
 */
using VELVORA.Core.Forms.Controls;
using System;
using System.Windows.Forms;
using static VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdressliste;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxAuftragsliste : GBComboBoxUniversal
	{
		public GBComboBoxAuftragsliste()
		{
			if (Designer.DesignMode) return;
			Typ = "Auftragsliste";
			where = "left(name,1) != '_' or name='_" + GEObüroMain.UserName?.Replace("'", "''") + "'";
			comboItemClass = typeof(ListItem);
		}

		public string GetSelectAuftragsIDs()
		{
			return string.Format("select #Auftrag as ID from GBAuftragAuftragsliste where #Auftragsliste={0}", (int)SelectedValue);
		}
	}
}
