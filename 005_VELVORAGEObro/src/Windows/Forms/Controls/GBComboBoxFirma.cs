/*
 * Lists Firma records restricted by the where clause Aktiv=1.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class GBComboBoxFirma : TypComboBox
{
	public GBComboBoxFirma()
	{
		if(DesignMode)
			return;

		Typ = "Firma";
		where = "Aktiv=1";
	}
}
