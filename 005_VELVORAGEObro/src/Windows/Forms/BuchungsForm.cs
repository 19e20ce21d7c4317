/*
 * Shows a preview of bookings in two read-only lists. SetBuchungen builds one table of
 * revenue-account rows from the calculated items and one table of account bookings from the
 * booking objects. It binds each table to its list and adds a total over the Betrag column of
 * each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using VELVORA.Core.Forms;
using static VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	public partial class BuchungsForm : OkCancelFormOld
	{

		#region ctor

		public BuchungsForm()
		{
			InitializeComponent();
		}

		#endregion

		#region public methods

		public void SetBuchungen( List<CalculateItem> buchungsListe, IList<ISchriftverkehrsBuchung> buchungen)
		{
			// Erlöskontenliste
			var dt = createErlöskontoTable(buchungsListe);
			erlöskontenListe.setDataSource(dt);
			// The total is keyed by column name, so Betrag must match the name used in both table
			// builders.
			erlöskontenListe.AddSumme( dt, "Betrag");

			// Soll/Haben Konten Liste
			dt = createBuchungsTable(buchungen);
			kontenListe.setDataSource(dt);
			kontenListe.AddSumme( dt, "Betrag" );
		}

		private DataTable createErlöskontoTable( List<CalculateItem> buchungsListe )
		{
			var dt = new DataTable();
			dt.Columns.Add( "#Erlöskonto", typeof( Guid ) );
			dt.Columns.Add( "Buchungsart", typeof( BuchungsArt_V2 ) );
			dt.Columns.Add( "Betrag", typeof( decimal ) );
			dt.Columns.Add( "#Artikelstamm", typeof( Int32 ) );

			foreach(var item in buchungsListe)
			{
				var row = dt.NewRow();
				row["#Erlöskonto"] = item.Erlöskonto;
				row["Buchungsart"] = item.Buchungsart;
				row["Betrag"] = item.Buchungsbetrag;
				// The article master id is read through item.Berechnung, so each calculated item
				// needs a non-null Berechnung.
				row["#Artikelstamm"] = item.Berechnung.ArtikelstammID;
				dt.Rows.Add( row );
			}
			return dt;
		}

		private DataTable createBuchungsTable( IList<ISchriftverkehrsBuchung> buchungen )
		{
			var dt = new DataTable();
			dt.Columns.Add( "#Konto", typeof( Int32 ) );
			dt.Columns.Add( "Buchungsart", typeof( BuchungsArt_V2 ) );
			dt.Columns.Add( "Betrag", typeof( decimal ) );
			dt.Columns.Add( "UstPflichtig", typeof( Boolean ) );
			dt.Columns.Add( "UstSatz", typeof( Double ) );

			// The loop variable casts each element to the concrete Buchung type to reach KontoID
			// and the VAT fields. Any other ISchriftverkehrsBuchung implementation throws
			// InvalidCastException here.
			foreach(Buchung item in buchungen)
			{
				var row = dt.NewRow();
				row["#Konto"] = item.KontoID;
				row["Buchungsart"] = item.Buchungsart;
				row["Betrag"] = item.Betrag;
				row["UstPflichtig"] = item.UstPfllichtig;
				row["UstSatz"] = item.UstSatz;
				dt.Rows.Add( row );
			}
			return dt;
		}

		#endregion
	}
}
