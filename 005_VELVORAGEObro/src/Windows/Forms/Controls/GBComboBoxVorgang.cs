/*
 * Provides a combo box of Vorgang rows with amounts, status icons and status colours. The
 * constructor builds the select column list, the joins and a per-invoice booking sum.
 * ComboItemVorgang reads that result by column index, so the order in what and in the reader must
 * stay in step. buildSelect can narrow the booking sum to one Vorgang by replacing the #vorgangId#
 * placeholder. getItemBrush and OnSelectedIndexChanged apply the same status rule to list items
 * and to the edit text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System.Windows.Forms;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxVorgang : GBComboBox
	{
		#region Text-Färbung
		/// <summary>
		/// The brushes colour list items and the matching Color fields below colour the edit text,
		/// so each pair must change together.
		/// </summary>
		public static readonly Brush BRUSH_GeplantPünktlich = SystemBrushes.GrayText;
		public static readonly Brush BRUSH_Überschritten = Brushes.Red;


		public static readonly Color COLOR_GeplantPünktlich = SystemColors.GrayText;
		public static readonly Color COLOR_Überschritten = Color.Red;
		#endregion

		/// <summary>
		/// Holds one Vorgang row. Missing IDs become -1, missing dates DateTime.MinValue, missing
		/// amounts and Dokument 0, and missing texts null.
		/// </summary>
		public class ComboItemVorgang : ImageCombobox.ImageComboItem
		{
			private long korrespondenzNr;

			private int id;

			private int auftrag;

			private int adresse;

			private int art;

			private int dokument;

			private int bearbeiter;

			private int übergeordnet;

			private int status;

			private string bemerkung;

			private string nummer;

			private string vorgangsartKurz;

			private string vorgangsartLang;

			private string name1;

			private DateTime start;

			private DateTime geplant;

			private DateTime frist;

			private DateTime ende;

			private decimal betrag;

			private decimal bezahlt;

			public override string Name
			{
				get
				{
					// The text is tab-separated: Korrespondenznr (empty when -1), the start date
					// or else the planned date, the short or long type name by setting, then
					// Name1. Example: number 17 without a start date gives "17", tab, planned
					// date, tab, type name, tab, Name1.
					string datum = ((start == DateTime.MinValue) ? geplant.ToShortDateString() : start.ToShortDateString());
					string vorgangsart = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBVorgangsart") ? vorgangsartKurz : vorgangsartLang;
					return $"{((korrespondenzNr > -1) ? korrespondenzNr.ToString() : "")}\t{datum}\t{vorgangsart}\t{name1}";
				}
			}

			public int Auftrag => auftrag;

			public int Adresse => adresse;

			public int ArtID => Convert.ToInt32(art);

			public string Bemerkung => bemerkung;

			public long KorrespondenzNr => korrespondenzNr;

			public DateTime Start => start;

			public DateTime Geplant => geplant;

			public DateTime Frist => frist;

			public DateTime Ende => ende;

			public decimal Betrag => betrag;

			public decimal Bezahlt => bezahlt;

			/// <summary>
			/// Both amounts are 0 when the row had none, so Rest is then 0 as well.
			/// </summary>
			public decimal Rest => Betrag - Bezahlt;

			public int Dokument => dokument;

			public int Bearbeiter => bearbeiter;

			public int Übergeordnet => übergeordnet;

			public int Status => status;

			public ComboItemVorgang(OleDbDataReader dr)
				: base(dr)
			{
				// Indices follow the what string: 0 ID, 2 Auftrag, 3 Nummer, 4 Adresse, 5
				// Vorgangsart, 6 and 7 type names, 8 Bemerkung, 9 Korrespondenznr, 10 to 13 Datum,
				// Geplant, Frist and Ende, 14 and 15 amounts, 16 Dokument, 17 Bearbeiter, 18
				// Name1, 19 parent, and 20 the status column from columnQuery.
				id = dr.GetInt32(0);
				if (dr.GetValue(2) != DBNull.Value)
				{
					auftrag = dr.GetInt32(2);
				}
				else
				{
					auftrag = -1;
				}
				if (dr.GetValue(3) != DBNull.Value)
				{
					nummer = dr.GetString(3);
				}
				if (dr.GetValue(4) != DBNull.Value)
				{
					adresse = dr.GetInt32(4);
				}
				else
				{
					adresse = -1;
				}
				// Read without a null check, because the inner join on gbvorgangsart only keeps
				// rows that have a type.
				art = dr.GetInt32(5);
				if (dr.GetValue(6) != DBNull.Value)
				{
					vorgangsartKurz = dr.GetString(6);
				}
				if (dr.GetValue(7) != DBNull.Value)
				{
					vorgangsartLang = dr.GetString(7);
				}
				if (dr.GetValue(8) != DBNull.Value)
				{
					bemerkung = dr.GetString(8);
				}
				if (dr.GetValue(9) != DBNull.Value)
				{
					korrespondenzNr = dr.GetInt64(9);
				}
				else
				{
					korrespondenzNr = -1L;
				}
				if (dr.GetValue(10) != DBNull.Value)
				{
					start = dr.GetDateTime(10);
				}
				else
				{
					start = DateTime.MinValue;
				}
				if (dr.GetValue(11) != DBNull.Value)
				{
					geplant = dr.GetDateTime(11);
				}
				else
				{
					geplant = DateTime.MinValue;
				}
				if (dr.GetValue(12) != DBNull.Value)
				{
					frist = dr.GetDateTime(12);
				}
				else
				{
					frist = DateTime.MinValue;
				}
				if (dr.GetValue(13) != DBNull.Value)
				{
					ende = dr.GetDateTime(13);
				}
				else
				{
					ende = DateTime.MinValue;
				}
				if (dr.GetValue(14) != DBNull.Value)
				{
					betrag = dr.GetDecimal(14);
				}
				if (dr.GetValue(15) != DBNull.Value)
				{
					bezahlt = dr.GetDecimal(15);
				}
				if (dr.GetValue(16) != DBNull.Value)
				{
					dokument = dr.GetInt32(16);
				}
				if (dr.GetValue(17) != DBNull.Value)
				{
					bearbeiter = dr.GetInt32(17);
				}
				else
				{
					bearbeiter = -1;
				}
				if (dr.GetValue(18) != DBNull.Value)
				{
					name1 = dr.GetString(18);
				}
				if (dr.GetValue(19) != DBNull.Value)
				{
					übergeordnet = dr.GetInt32(19);
				}
				else
				{
					übergeordnet = -1;
				}
				if (dr.GetValue(20) != DBNull.Value)
				{
					status = dr.GetInt32(20);
				}
				else
				{
					status = -1;
				}
				// The status picks the icon by its position in the constructor's image list; for
				// example, 4 selects the fifth icon.
				base.ImageIndex = status;
			}
		}
		/// <summary>
		/// Placeholder in the booking subquery that AddVorgangIdFilter replaces.
		/// </summary>
		private const string vorgangidfilterjoin = "#vorgangId#";

		public GBComboBoxVorgang()
		{
			if (!Designer.DesignMode)
			{
				// The GBGrenztermine strip is added only when the lookup returns -1, so it is
				// registered once.
				if (ImageListManager.GetImageIndex("GBGrenztermine", 0) == -1)
				{
					ImageListManager.AddStrip("GBGrenztermine");
				}
				base.ImageList = new ImageList();
				ImageList.ImageCollection images = base.ImageList.Images;
				// The order of these five icons is what the status values index.
				Image[] icons = new Bitmap[5] { Icons16.Warning_16x16, Icons16.Tick_16x16, Icons16.Information_red_16x16, Icons16.status_einfach_16x16, Icons16.Task_Schedule_16x16 };
				images.AddRange(icons);
				base.ShowIcons = true;
				HideContextMenuHistory = true;
			}
			// Design time stops here, before any query setup.
			if (Designer.DesignMode || GEObüroMain.DesignTime)
			{
				return;
			}
			base.comboItemClass = typeof(ComboItemVorgang);
			string firmaOderPersonOhneLF = new AdressDataManager().FirmaOderPersonOhneLF;
			string columnQuery = SqlVorgangsStatus.GetColumnQuery("GBVorgang", false);
			// Without the Keine_Geldbeträge right, this sums per invoice Betrag where buchungsart
			// is between 0 and 200 as summe, and negated Betrag where it is -1 as gezahlt. With
			// the right, it yields one row of nulls that matches no invoice, so every item shows 0
			// for both amounts.
			string text = ((!GEObüroMain.meineRechte.Keine_Geldbeträge) ? "select #rechnung,\r\n\t\t\t\t\t\t\t\tsum(case when #buchungsart between 0 and 200 then betrag else 0 end) summe,\r\n\t\t\t\t\t\t\t\tsum(case when #buchungsart = -1 then - betrag else 0 end) gezahlt\r\n\t\t\t\t\t\t\tfrom gbbuchung\r\n\t\t\t\t\t\t\t#vorgangId#\r\n\t\t\t\t\t\t\tgroup by #rechnung" : "select null #rechnung, null summe, null gezahlt");
			displayName = "convert (varchar, gbvorgang.Korrespondenznr)";
			// Newest first, by Datum or by Geplant when Datum is missing, which is the same date
			// that Name shows.
			_order = "isnull(gbvorgang.Datum,gbvorgang.Geplant) desc";
			idname = "GBVorgang.ID";
			what = "gbvorgang.ID,\r\n" + displayName + " Name,\r\ngbvorgang.#Auftrag,\r\ngbauftrag.Nummer,\r\ngbvorgang.#Adresse,\r\ngbvorgang.#Vorgangsart,\r\ngbvorgangsart.Kurzname,\r\ngbvorgangsart.Name Langname,\r\ngbvorgang.Bemerkung,\r\ngbvorgang.Korrespondenznr,\r\ngbvorgang.Datum,\r\ngbvorgang.Geplant,\r\ngbvorgang.Frist,\r\ngbvorgang.Ende,\r\na.Betrag,\r\na.Bezahlt,\r\ngbvorgang.#dokument as Dokument,\r\ngbvorgang.#benutzer#bearbeiter as Bearbeiter,\r\n" + firmaOderPersonOhneLF + " as Name1,\r\ngbvorgang.#vorgang#übergeordnet as übergeordnet,\r\n" + columnQuery;
			from = "gbvorgang";
			// The inner join drops a Vorgang whose type row is missing. The other joins are left
			// joins, so a missing Auftrag, Adresse or invoice only yields nulls.
			join = "\r\ninner join gbvorgangsart\r\n\ton gbvorgang.[#vorgangsart] = gbvorgangsart.id\r\nleft join gbauftrag\r\n\ton gbauftrag.id = gbvorgang.#auftrag\r\nleft join gbadresse\r\n\ton gbadresse.id = gbvorgang.#adresse\r\nleft outer join(\r\n\t\tselect #vorgang,\r\n\t\t\tconvert(money, t .summe) betrag,\r\n\t\t\tconvert(money, t .gezahlt) bezahlt,\r\n\t\t\tdatum,\r\n\t\t\tid\r\n\t\tfrom gbrechnung\r\n\t\tinner join (" + text + ") t\r\n\t\t\ton gbrechnung.id=t .#rechnung\r\n\t\t) a\r\n\t\t\ton gbvorgang.id=a.#vorgang\r\n";
		}

		public override string buildSelect(string idauswahl)
		{
			// When a value is set that is not in the loaded list, the select is rebuilt for that
			// one ID. The booking subquery is also restricted to the bookings on that Vorgang's
			// invoices, so the row can be shown with its amounts.
			string text = base.buildSelect(idauswahl);
			if (IsVorgangIdFilterActive())
			{
				text = base.buildSelect($"gbvorgang.ID = {SelectedValue}");
				text = AddVorgangIdFilter(text);
			}
			return text;
		}

		private string AddVorgangIdFilter(string subSelectSql)
		{
			// The placeholder becomes a join to GBRechnung with a where on its Vorgang, or an
			// empty string when the filter is not active.
			string oldValue = (IsVorgangIdFilterActive() ? $"JOIN GBRechnung on GBBuchung.#rechnung = GBRechnung.ID\r\nwhere GBRechnung.#Vorgang={SelectedValue}" : string.Empty);
			subSelectSql = subSelectSql.Replace("#vorgangId#", oldValue);
			return subSelectSql;
		}

		private bool IsVorgangIdFilterActive()
		{
			// True only when SelectedValue is set but no item is selected for it.
			if (base.SelectedItem == null && base.SelectedValue != null)
			{
				return true;
			}
			return false;
		}

		protected override string GetIdauswahl(string where)
		{
			string iDAuswahl = base.GetIdauswahl(where);
			// An ID filter is qualified with GBVorgang, because the joined tables also have ID
			// columns.
			if (where != null && where.StartsWith("ID"))
			{
				iDAuswahl = "GBVorgang." + where;
			}
			return iDAuswahl;
		}

		public override Brush getItemBrush(object item)
		{
			Brush itemBrush = base.getItemBrush(item);
			if (item is ComboItemVorgang comboItemVorgang)
			{
				// Status 4 compares now with the midnight after the planned date: a Vorgang
				// planned at 14:00 stays grey for the rest of that day and turns red from the next
				// midnight. A missing planned date (MinValue) is therefore always red. Status 2 is
				// always red, other statuses get WindowText, and non-Vorgang items keep the base
				// brush.
				if (comboItemVorgang.Status == 4)
				{
					DateTime dateTime = comboItemVorgang.Geplant;
					dateTime = dateTime.Add(-dateTime.TimeOfDay).AddDays(1.0);
					if (dateTime < DateTime.Now)
					{
						itemBrush = BRUSH_Überschritten;
					}
					else
					{
						itemBrush = BRUSH_GeplantPünktlich;
					}
				}
				else if (comboItemVorgang.Status == 2)
				{
					itemBrush = BRUSH_Überschritten;
				}
				else
				{
					itemBrush = SystemBrushes.WindowText;
				}
			}
			return itemBrush;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// The colour is set after the base handler, so it overrides any colour set there. It
			// uses the same rule as getItemBrush, and a non-Vorgang selection resets the text to
			// WindowText.
			base.OnSelectedIndexChanged(e);
			if (base.SelectedItem is ComboItemVorgang comboItemVorgang)
			{
				if (comboItemVorgang.Status == 4)
				{
					DateTime dateTime = comboItemVorgang.Geplant;
					dateTime = dateTime.Add(-dateTime.TimeOfDay).AddDays(1.0);
					if (dateTime < DateTime.Now)
					{
						base.ForeColor = COLOR_Überschritten;
					}
					else
					{
						base.ForeColor = COLOR_GeplantPünktlich;
					}
				}
				else if (comboItemVorgang.Status == 2)
				{
					base.ForeColor = COLOR_Überschritten;
				}
				else
				{
					base.ForeColor = SystemColors.WindowText;
				}
			}
			else
			{
				base.ForeColor = SystemColors.WindowText;
			}
		}
	}
}
