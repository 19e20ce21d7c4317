/*
 * Lists vehicles that are not blocked, narrowed to the company chosen in the main form's company
 * filter box when one is set. The constructor subscribes to that box's edit-value changes and
 * Dispose unsubscribes. Each change rebuilds where and clears the items. ComboItemKraftfahrzeug
 * reads the columns appended to what by their position.
 */
using VELVORA.Core.Forms.Controls;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxKraftfahrzeug : GBComboBox
	{
    private string firmaFilter = string.Empty;

    public GBComboBoxKraftfahrzeug() : base()
    {
      if (Designer.DesignMode) return;

      comboItemClass = typeof(ComboItemKraftfahrzeug);
      what += ",Begründung_nötig,#Mitarbeiter#Fahrer,privat,#Instrument";
      where = "gesperrt=0";

      if (GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
      {
        GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += FirmaFilterCombobox_SelectedIndexChanged;
        // Called once directly, so the current company choice applies before any change event
        // fires.
        FirmaFilterCombobox_SelectedIndexChanged(null, null);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
          GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= FirmaFilterCombobox_SelectedIndexChanged;
      }

      base.Dispose(disposing);
    }

    private void FirmaFilterCombobox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // A read-only box keeps its current where and items.
      if (!readOnly)
      {
        where = "gesperrt=0 ";
        // A selected company value of 0 or less leaves all companies in the list.
        if ((int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > 0)
        {
          where += "and #Firma=" + GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
        }

        ClearItems(false);
      }
    }

    public class ComboItemKraftfahrzeug : GEObüroComboBox.SQLComboItem
	  {
			public readonly bool Begründung_nötig;
			public readonly bool Privat;
			public readonly int Mitarbeiter = -1;
			public readonly int Instrument = -1;

			/// <summary>
			/// Indexes 2 to 5 must match the four columns appended to what, in that order, so the
			/// base what must supply exactly two columns before them. A null driver or instrument
			/// stays -1, and a null privat stays false; Begründung_nötig is read without a null
			/// check.
			/// </summary>
			public ComboItemKraftfahrzeug(OleDbDataReader dr) : base(dr)
			{
				Begründung_nötig = dr.GetBoolean(2);
				if (!dr.IsDBNull(3))
				{
					Mitarbeiter = dr.GetInt32(3);
				}
				if (!dr.IsDBNull(4))
				{
					Privat = dr.GetBoolean(4);
				}
				if (!dr.IsDBNull(5))
				{
					Instrument = dr.GetInt32(5);
				}
			}
		}
	}
}
