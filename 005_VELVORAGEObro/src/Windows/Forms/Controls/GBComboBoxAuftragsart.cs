/*
 * Shows Auftragsart entries filtered by the company chosen in the main form's company filter. The
 * constructor subscribes to that filter's change and applies its current value once, and Dispose
 * unsubscribes again.
 */
using System;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class GBComboBoxAuftragsart : GBComboBoxUniversal
{
	public GBComboBoxAuftragsart()
	{
		if(DesignMode)
			return;

		Typ = "Auftragsart";
		if(GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
		{
			GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);
			FirmaFilterCombobox_SelectedIndexChanged(null, null);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing && GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
			GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);

		base.Dispose(disposing);
	}

	private void FirmaFilterCombobox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if(!readOnly)
		{
			// The cast needs a boxed int. A positive company ID gives e.g. "#Firma=5", while zero
			// or less removes the filter; the loaded items are then cleared.
			if((int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > 0)
				where = "#Firma=" + GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
			else
				where = string.Empty;

			ClearItems(false);
		}
	}
}
