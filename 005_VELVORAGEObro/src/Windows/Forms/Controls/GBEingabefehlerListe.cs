/*
 * Provides a read-only grid for trip rows with input errors. Once the caller has loaded rows with
 * privat, privKm, Beginn, Ende and Fehler columns, fillFehlerSpalte writes error messages into
 * Fehler and keeps only the rows that received one.
 */
using System;
using System.ComponentModel;
using System.Data;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Reports;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for GBEingabefehlerListe.
	/// </summary>
	public class GBEingabefehlerListe : GBBasisListe
	{
		
		public GBEingabefehlerListe()
		{
			DataGrid.AllowNew=false;
			DataGrid.AllowDelete=false;
			ReadOnly=true;
        }
        
        public override bool WriteReport(ReportWriter rp)
        {
            base.WriteReport(rp);
            
            return true;
        }
		/// <summary>
		/// Messages are built on a copy because the original table is cleared before the faulty
		/// rows are copied back. For example, a row with privat true, privKm null and Ende null
		/// gets the km message, a newline and the time message. A row with neither problem keeps
		/// Fehler null and is dropped.
		/// </summary>
		public void fillFehlerSpalte()
		{
			DataTable t = DataSet.Tables[0];
			DataTable tableCopy = t.Copy();
			foreach(DataRow r in tableCopy.Rows)
			{
				if(! (r["privat"] is DBNull) && (bool)r["privat"] && r["privKm"] is DBNull)
				{
					r["Fehler"]="Die mit dem privaten Pkw gefahrenen km sind nicht angegeben";
				}
				if(r["Beginn"] is DBNull || r["Ende"] is DBNull)
				{
					// A newline separates the second message only when the first one was set.
					if(r["Fehler"].ToString()!=string.Empty)
					{
						r["Fehler"]=r["Fehler"].ToString()+"\n";
					}
					r["Fehler"]=r["Fehler"].ToString()+"Beginn- oder Endezeit der Dienstreise ist nicht oder falsch eingegeben";
				}
			}

            // alle Zeilen ohne Fehler aus t entfernen
            t.Rows.Clear();
			// Rows are re-added by value through ItemArray, because rows of the copy belong to
			// another table.
			foreach(DataRow r in tableCopy.Rows)
				if(!(r["Fehler"] is  DBNull))
                    t.Rows.Add(r.ItemArray);
				
		}

		/// <summary>
		/// All grid styles end up read-only. Beginn and Ende get a time column style in place of
		/// the base style. For Fehler, the DataColumn itself is made writable, and a multi-line
		/// text style is run through the base setup.
		/// </summary>
		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			cs = base.CreateColumnStyle(c, cs);
			switch(c.ColumnName)
			{
				case "Beginn":
				case "Ende":
					cs = new VELVORA.Core.Forms.Components.DataGridTimeFromFloatROColumn();
					break;
				case "Fehler":
                    c.ReadOnly = false;
					cs = new VELVORA.GEObüro.Windows.Forms.Components.GBDataGridMultiLineTextBoxColumn();
                    cs = base.CreateColumnStyle(c, cs);
				break;
			}
			
			if (cs != null)
				cs.ReadOnly = true;
			
			return cs;
		}
	}
}
