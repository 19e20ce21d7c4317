/*
 * Offers 0 and the VAT rates from the settings as fixed items, without SQL, reference handling or
 * double-click opening. Distinct removes repeated rates, so UmsatzsteuerAlt, which is listed
 * twice, and any rate equal to another appear once. A rate of 7 is labelled "7.00 %".
 */
using VELVORA.Core.Forms.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxUmsatzsteuerEinstellungen : GBComboBox
	{
		public GBComboBoxUmsatzsteuerEinstellungen() : base()
		{
			if (Designer.DesignMode) return;

			sqlActive = false;
			isReferenz = false;
			AllowDoubleClickOpen = false;

			var distinctUst = new float[] { 0, GEObüroMain.GBEinstellungen.Umsatzsteuer, GEObüroMain.GBEinstellungen.UmsatzsteuerAlt, GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt, GEObüroMain.GBEinstellungen.UmsatzsteuerAlt }
			.Distinct();

			var DistinctUstItems = distinctUst.Select(ust => new ComboItem(string.Format("{0:0.00} %", ust), ust)).ToArray();

			Items.AddRange(DistinctUstItems);
		}
	}
}
