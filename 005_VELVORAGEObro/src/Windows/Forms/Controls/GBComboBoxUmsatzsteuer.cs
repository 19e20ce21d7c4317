/*
 * Lists the Umsatzsteuer enum values, each labelled with its rate from AbrechnungsartBerechnung
 * under the new rules, shown with two decimals and a percent sign; a rate of 7 shows as "7.00 %",
 * with the separator depending on the culture.
 */
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxUmsatzsteuer : EnumComboBox
	{
		public GBComboBoxUmsatzsteuer() : base()
		{
			if (Designer.DesignMode) return;

      EnumType = typeof(Umsatzsteuer);
    }

    protected override ArrayList createItems(Array einheiten)
    {
      ArrayList items = base.createItems(einheiten);
      for (int i = 0; i < items.Count; i++)
      {
        EnumItem item = (EnumItem)items[i];

        // Keine gets an empty name and DBNull as its value, so selecting it yields no rate.
        if ((Umsatzsteuer)item.Wert == Umsatzsteuer.Keine)
        {
          item.SetName("");
          item.SetWert(DBNull.Value);
        }
        else
          item.SetName(AbrechnungsartBerechnung.GetSteuersatz((Umsatzsteuer)item.Wert, UstAbrechnung.neu).ToString("0.00") + " %");
      }
      return items;
    }
	}
}
