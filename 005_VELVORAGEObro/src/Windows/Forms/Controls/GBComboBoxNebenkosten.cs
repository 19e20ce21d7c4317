/*
 * Lists additional-cost entries of type Nebenkosten, joined to their cost type so that type's name
 * shows as Name, sorted by date. ID is table-qualified because both joined tables have one, and
 * DropDownList stops typed entries.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxNebenkosten : GBComboBoxUniversal
	{
		public GBComboBoxNebenkosten() : base("Nebenkosten") 
		{
			if (Designer.DesignMode) return;
      idname = "GBNebenkosten.ID";
      what = "GBNebenkosten.ID, GBNebenkostenart.Name as 'Name', GBNebenkosten.Text, GBNebenkosten.Datum, GBNebenkosten.abgerechnet";
      join = "inner join GBNebenkostenart on GBNebenkostenart.ID = GBNebenkosten.#Nebenkostenart";
      _order = "GBNebenkosten.Datum";
      DropDownStyle = ComboBoxStyle.DropDownList;
    }
	}
}
