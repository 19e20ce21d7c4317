/*
 * Lists offers from GBAngebot, showing each offer number cast to varchar as Name together with
 * order, amount, process, billing-data and company columns; _order sorts on that text, so offer 10
 * comes before 9.
 */
using VELVORA.Core.Forms.Controls;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxAngebot : GBComboBox
	{
    public GBComboBoxAngebot() : base()
    {
      if (Designer.DesignMode) return;

      what = "ID, Name, Nummer, #auftrag, Betrag, #vorgang, #rechnungsdaten, #firma";
      from = @"
				(SELECT GBAngebot.ID
				,(CAST(GBAngebot.[Nummer] as varchar)) AS Name
				,GBAngebot.[Nummer]
				,[#Auftrag]
				,[Betrag]
				,[#Vorgang]
				,[#Rechnungsdaten]
				,[#Firma]
				FROM GBAngebot) as angebotDaten";
      _order = "Name";
    }
  }
}
