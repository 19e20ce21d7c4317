/*
 * Nested list and grid helpers for the order view: address-type values shown in a check-combo
 * column, a read-only order list, a side-cost list and an estimate list of planned hours and
 * amounts per employee group. The side-cost list looks up a price when the cost type or quantity
 * is committed and fills Betrag from it. Its report prints either the rows with a running Betrag
 * total or one row per cost type. The estimate list loads estimate rows with hours already booked,
 * adds its own sum and side-cost rows, and derives Erledigt and Summe from them. Setting Summe
 * rescales the hourly rates so the planned amounts match the new total.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;

using VELVORA.Core.Data;
using VELVORA.Core.Forms.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.BL.General;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Interfaces.MailMerge;
using VELVORA.GEObüro.MailMerge;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Domain.Enums;
using VELVORA.Core.Collections;
using GBML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	#region GBAuftrag

	public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, VELVORA.Core.Contracts.Settings.ISettingItemGenerator
    {
		#region GBAuftragAdresseListe
		public partial class GBAuftragAdresseListe : GBXXXListe
		{
			#region Adresstyp

			public partial class Adresstyp : IComparable
			{
				#region ToString
				/// <summary>
				/// Joins the ids in l with single spaces, e.g. ids 3 and 7 give "3 7", the same
				/// form SetColumnValueAtRow reads back by splitting on whitespace.
				/// </summary>
				public override string ToString()
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					foreach (int intValue in l)
					{
						if (sb.Length > 0)
						{
							sb.Append(' ');
						}

						sb.Append(intValue);
					}

					return sb.ToString();
				}

				#endregion ToString

				#region CompareTo
				/// <summary>
				/// Sorts by the texts the combo box shows for both id lists, not by the ids, so
				/// order follows what the user sees; obj must not be null.
				/// </summary>
				public int CompareTo(object obj)
				{
					string  s1 = cbo.GetText(ToString());
					string s2 = cbo.GetText(obj.ToString());

					return s1.CompareTo(s2);
				}

				#endregion CompareTo
			}

			#endregion Adresstyp

			#region AdressTypGruppeColumn

			/// <summary>
			/// Grid column that edits an address-type group with a check combo box; the row stores
			/// an Adresstyp while the cell shows its text.
			/// </summary>
			public class AdressTypGruppeColumn : CustomDataGridColumnStyle
			{
				#region AdressTypGruppeColumn
				public AdressTypGruppeColumn() : base(new AdressTypenCheckComboBox())
				{
				}

				#endregion AdressTypGruppeColumn

				#region GetColumnValueAtRow
				/// <summary>
				/// The stored value is turned into its space-separated id form and then into the
				/// combo's display text.
				/// </summary>
				protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
				{
					object val = base.GetColumnValueAtRow(source, rowNum);

					return ((AdressTypenCheckComboBox)edit).GetText(val.ToString());
				}

				#endregion GetColumnValueAtRow

				#region SetColumnValueAtRow
				/// <summary>
				/// Rebuilds an Adresstyp from the combo's id list: the first id goes to the
				/// constructor, the rest are added in order; an empty selection stores null.
				/// </summary>
				protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
				{
					Adresstyp adrTyp = null;
					AdressTypenCheckComboBox cbo = (AdressTypenCheckComboBox)edit;
					// A null separator array splits on any whitespace, and RemoveEmptyEntries
					// drops gaps from repeated spaces.
					string[] itemIds = cbo.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

					if (itemIds.Length > 0)
					{
						adrTyp = new Adresstyp(int.Parse(itemIds[0]), cbo);
						for (int i = 1; i < itemIds.Length; i++)
						{
							adrTyp.Add(Convert.ToInt32(itemIds[i]));
						}
					}

					base.SetColumnValueAtRow(source, rowNum, adrTyp);
				}
				#endregion SetColumnValueAtRow

				#region SetControlValue
				protected override void SetControlValue(object o)
				{
					((AdressTypenCheckComboBox)edit).Text = o.ToString();
				}

				#endregion SetControlValue
			}

			#endregion AdressTypGruppeColumn
		}
		#endregion GBAuftragAdresseListe

		#region GBAufträgeListe
		/// <summary>
		/// Read-only list of orders; the left join keeps orders that have no user-data row, whose
		/// user columns then come back empty.
		/// </summary>
		public class GBAufträgeListe : GBXXXListe
		{
			protected override string selectbase
			{
				get
				{
					// Field and source part of the query only, starting at "t.*"; the base list
					// supplies the rest.
					return @"
t.*
from (
	select
		GBAuftrag.ID as #Auftrag, Objekt, Lage, #Auftragsart, Gebäudewert, Bodenwert, Betreff, gesperrt_seit, Technikpfad,
		Korrespondenznr, Rechtswert, Hochwert, #Mitarbeiter#verantwortlich, #Lagerort, GBAuftraguserdaten.*
	from GBAuftrag
	left join GBAuftraguserdaten on _#Auftrag=GBAuftrag.ID
) t";
				}
			}

			#region GBAufträgeListe, SaveChanges
			public GBAufträgeListe()
			{
				// Rows load without a key and cannot be edited, and SaveChanges below is empty, so
				// nothing is written back.
				LoadWithoutKey = true;
				ForceReadOnly = true;
			}

			public override void SaveChanges() { }
			#endregion
		}
		#endregion GBAufträgeListe

		#region GBNebenkostenListe
		/// <summary>
		/// Side-cost entries of an order, sorted by Datum, with price lookup on commit and an
		/// optional grouped report.
		/// </summary>
		public class GBNebenkostenListe : RechnungsdatenListe
		{
			private GBCheckBox chkSumme = null;
			private decimal betragSumme;
			public GBCheckBox ChkSumme
			{
				get { return chkSumme; }
				set { chkSumme = value; }
			}

			#region GBNebenkostenListe
			public GBNebenkostenListe()
			{
				Order = "Datum";
				chkSumme = null;
			}
			#endregion
			#region copyRowColumnData

			/// <summary>
			/// On paste, the key and link columns are written as DBNull so pasted rows get no ids
			/// or links of their source rows.
			/// </summary>
			protected override void copyRowColumnData(DataColumn column, object data, DataRow destRow)
			{
				if(!CanPaste(column.ColumnName))
				{
					data = DBNull.Value;
				}
				base.copyRowColumnData(column, data, destRow);
			}

			private bool CanPaste(string columnName)
			{
				return (columnName != "#Vorgang") && (columnName != "_RechnungsdatenArtikelstamm") && (columnName != "#Rechnungsdaten") && (columnName != "#Artikelstamm");
			}
			#endregion

			/// <summary>
			/// Every row is checked, not just up to the first error; a single row in a locked diary
			/// makes the whole check fail.
			/// </summary>
			public override bool CheckAll()
			{
				bool isError = base.CheckAll();
				foreach(DataRow r in ds.Tables[0].Rows)
				{
					isError |= TagezeileListe.IsTagebuchGesperrt(r, GetCaption());
				}

				return isError;
			}

			/// <summary>
			/// The summary check box is created once, and only when a type is selected; in summary
			/// mode Anzahl and Betrag get sum rows.
			/// </summary>
			public override void SetSelect(SelectEventArgs e)
			{
				if(chkSumme == null && null != e.ElementTyp)
				{
					addSummenCheckBox();
				}
				base.SetSelect(e);
				if(Zusammenfassung)
				{
					AddSumme(new string[]{"Anzahl", "Betrag"});
				}
			}

		    /// <summary>
		    /// Once a row is marked abgerechnet its date, quantity and amount can no longer be
		    /// edited.
		    /// </summary>
		    protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
		    {
		        string mappingName = cs.MappingName;
		        if (mappingName == "Datum" || mappingName == "Anzahl" || mappingName == "Betrag")
		        {
		            if ((bool)row["abgerechnet"])
		            {
		                return true;
		            }
		        }

		        return base.isReadOnly(cs, row);
		    }

		    /// <summary>
		    /// #Vorgang returns null before the base call, so that column gets no style; the other
		    /// columns get commit handlers.
		    /// </summary>
		    protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
			{
				if("#Vorgang" == c.ColumnName)
				{
					return null;
				}

				cs = base.CreateColumnStyle(c, cs);
				if(cs != null)
				{
					switch (c.ColumnName)
					{
					    case "#Auftrag":
					        cs.AfterCommit += cs_AfterCommit;
					        break;

					    case "Datum":
					        cs.AfterCommit += cs_AfterCommit;
					        // The default is taken when the style is built, so new rows get that
					        // moment's time until a commit replaces it.
					        c.DefaultValue = DateTime.Now;
					        break;

					    case "#Nebenkostenart":
					        ((DataGridComboBoxColumn) cs).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.Abschnitt;
					        cs.AfterCommit += cs_AfterCommit;
					        break;

					    case "#Abrechnungsart":
					        ((DataGridComboBoxColumn) cs).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.Abschnitt;
					        cs.AfterCommit += cs_AfterCommit;
					        ((BaseComboBox) cs.Control).AllowDoubleClickOpen = false;
					        break;

					    case "#Artikelstamm":
					        ((BaseComboBox) cs.Control).AllowDoubleClickOpen = false;
					        break;

					    case "Anzahl":
					        cs.AfterCommit += cs_AfterCommit;
					        break;

					    case "abgerechnet":
					        cs.AfterCommit += cs_AfterCommitAbgerechnet;
					        break;
					}
				}

				return cs;
			}

			/// <summary>
			/// Changing the billed flag clears the link to the invoice article row.
			/// </summary>
			private void cs_AfterCommitAbgerechnet(CustomDataGridColumnStyle cs, DataGridColumnStyleEventArgs e)
			{
				var row = e.Row as DataRowView;
				if (row != null)
				{
					row["_RechnungsdatenArtikelstamm"] = DBNull.Value;
				}
			}

			/// <summary>
			/// A committed value becomes the default for the next new row, except Anzahl; a change
			/// of cost type or quantity also recomputes Betrag from the price.
			/// </summary>
			private void cs_AfterCommit(CustomDataGridColumnStyle cs, DataGridColumnStyleEventArgs e)
			{
				DataRowView row = e.Row as DataRowView;
				if(row != null)
				{
					if("Anzahl" != cs.MappingName)
					{
						row.Row.Table.Columns[cs.MappingName].DefaultValue = row[cs.MappingName];
					}
					if("#Nebenkostenart" == cs.MappingName || "Anzahl" == cs.MappingName)
					{
						object o = row["#Nebenkostenart"];
						if(o is int)
						{
							// o is an int here, so only a number is appended; the group's billing
							// type wins over the cost type's own through isnull.
							string select = "select Preis, isnull(g.#Abrechnungsart,n.#Abrechnungsart) #Abrechnungsart from GBNebenkostenart n left join GBNebenkostengruppe g on n.#Nebenkostengruppe=g.ID where n.ID=" + o;
							using (var reader = GBDB.Instance.CreateCommand(select).ExecuteReader())
							{
								if (reader.Read())
								{
									if ("#Nebenkostenart" == cs.MappingName)
									{
										// Only a new cost type resets the billing type, both in
										// the row and as default.
										row.Row.Table.Columns["#Abrechnungsart"].DefaultValue = row["#Abrechnungsart"] = reader["#Abrechnungsart"];
									}
									// A missing or zero price leaves Betrag as typed.
									if (reader["preis"] is decimal && (decimal) reader["preis"] != 0)
									{
										// An empty quantity counts as 1 and is written into the
										// row; e.g. Anzahl 2.5 and Preis 40 give Betrag 100.
										double d = 1.0;
										if (!(row["Anzahl"] is DBNull))
										{
											d = (double) row["Anzahl"];
										}
										else
										{
											row["Anzahl"] = d;
										}
										row["Betrag"] = (decimal)d * (decimal)reader["Preis"];
									}
								}
							}
						}
					}
				}
			}

			private void addSummenCheckBox()
			{
				chkSumme = new GBCheckBox();
				chkSumme.Text = GBML.ml_string(2171, "Summenausgabe");
				chkSumme.Width = 150;
				chkSumme.Left = 270;
				chkSumme.Top = 0;
				chkSumme.AutoSizeInLayoutControl = true;
				chkSumme.Name = "checkBoxSummeNebenkosten";
				AddControlLinks(chkSumme);
			}

			/// <summary>
			/// Three paths: no check box gives the plain report; unchecked prints the rows with a
			/// self-computed Betrag total; checked prints one row per cost type.
			/// </summary>
			public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
			{
				if(null == chkSumme)
				{
					return base.WriteReport(rp);
				}

				bool isZSummenZeile = false;
				// isZSummenZeile is false here, so this branch runs when the box is unchecked.
				if(isZSummenZeile.Equals(chkSumme.Checked))
				{
					betragSumme = 0;
					// The handlers drop the grid's own sum rows, total Betrag of the printed rows
					// and write that total as the sum row.
					rp.WriteGridRow += new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);
					rp.WriteGridSumme += new ReportWriter.WriteGridSummeEventHandler(rp_WriteGridSumme);
					return base.WriteReport(rp);
				}
				// All three columns default to 0 so new group rows can be added to directly.
				DataTable summTable = new DataTable();

				summTable.Columns.Add(new DataColumn("#Nebenkostenart", typeof(int)));
				summTable.Columns.Add(new DataColumn("Anzahl", typeof(double)));
				summTable.Columns.Add(new DataColumn("Betrag", typeof(decimal)));

				foreach(DataColumn c in summTable.Columns)
				{
					c.DefaultValue = 0;
				}

				// Maps each cost type value to its group row, so each distinct type gets one row.
				Hashtable hash = new Hashtable();
				DataView dv = (DataView)Grid.CurrencyManager.List;
				// With a selection only selected rows are grouped; without one all rows are.
				bool hasSelectedRow = Grid.ExistSelectedRows();
				for(int i = 0; i < dv.Count; i++)
				{
					DataRowView drv = dv[i];
					if(drv.Row.Table.Columns.Contains(SummenSpaltenName))
					{
						isZSummenZeile = true;
						if(isZSummenZeile.Equals(drv[SummenSpaltenName]))
						{
							// Summenzeile überspringen
							continue;
						}
					}
					if(!hasSelectedRow || Grid.IsSelected(i))
					{
						DataRow row;
						object o = drv["#Nebenkostenart"];
						if(!hash.Contains(o))
						{
							row = summTable.NewRow();
							summTable.Rows.Add(row);
							hash.Add(o, row);
							row[0] = o;
						}
						else
						{
							row = hash[o] as DataRow;
						}
						// Anzahl is added only when it is a double, Betrag on every row; e.g. rows
						// (type 5, 1, 40) and (type 5, 2, 80) give (5, 3, 120).
						if(drv["Anzahl"] is double)
						{
							row[1] = (double)row[1] + (double)drv["Anzahl"];
						}
						row[2] = (decimal)row[2] + (decimal)drv["Betrag"];
					}
	
				}
				// The grouped table is printed through a plain list with a Betrag sum, under its
				// own subtitle.
				GBBasisListe summList = new GBBasisListe();
				summList.setDataSource(summTable);
				((DataGridComboBoxColumn)summList.DataGrid.TableStyles[0].GridColumnStyles["#Nebenkostenart"]).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.Abschnitt;
				summList.AddSumme(summTable, new string[]{"Betrag"});
				rp.WriteSubTitel(GBML.ml_string(2176, "Auflistung nach Nebenkostenart"));
				summList.WriteReport(rp);

				return true;
			}

			/// <summary>
			/// Sum rows of the grid are cancelled; every other printed row adds its Betrag to
			/// betragSumme.
			/// </summary>
			private void rp_WriteGridRow(ReportWriter reportWriter, WriteGridRowEventArgs e)
			{
				DataRowView row = e.Grid.CurrencyManager.List[e.Row] as DataRowView;
				if(row.Row.Table.Columns.Contains(SummenSpaltenName) && true.Equals(row[SummenSpaltenName]))
				{
					e.Cancel = true;
				}
				else
				{
					betragSumme += (decimal) row["Betrag"];
				}
			}

			/// <summary>
			/// Builds a detached, all-empty row of the grid's table that carries only the collected
			/// Betrag and writes it as the sum row.
			/// </summary>
			private void rp_WriteGridSumme(ReportWriter rp, WriteGridSummeEventArgs e)
			{
				DataRow row = ((DataView)e.Grid.CurrencyManager.List).Table.NewRow();
				for(int i = 0; i < row.ItemArray.Length; i++)
				{
					row[i] = DBNull.Value;
				}
				row["Betrag"] = betragSumme;

				rp.Write(e.Grid, row, true);
			}

			/// <summary>
			/// All columns of Tabelle under alias t, with no extra join or condition from this
			/// list.
			/// </summary>
			protected override string getFields()
			{
				return "t.*";
			}

			protected override string getFrom()
			{
				return Tabelle + " t";
			}

			protected override string getJoin()
			{
				return "";
			}

			protected override string getWhere()
			{
				return null;
			}
		}
		#endregion

        #region GBSchätzungListe
        public partial class GBSchätzungListe : GBXXXListe
		{
            public event EventHandler SummeCreated;

            #region Erledigt

            /// <summary>
            /// Percent of booked hours against planned hours from the sum row, kept within 0 to
            /// 100; e.g. 30 of 40 hours gives 75, 50 of 40 gives 100, no plan hours give 0.
            /// </summary>
            [DefaultValue(0.0)]
			[Browsable(false)]
			public double Erledigt
            {
                get
                {
                    if (summenRow == null)
                    {
                        return 0.0;
                    }
                    else
                    {
                        double iAuf = getDouble(summenRow["Auftragstunden"]);
                        double iPlan = getDouble(summenRow["Planstunden"]);

                        if (iPlan != 0)
                        {
                            double erld = (iAuf / iPlan) * 100.0;
                            if (erld > 100.0)
                            {
                                return 100.0;
                            }
                            else if (erld < 0.0)
                            {
                                return 0.0;
                            }
                            else
                            {
                                return erld;
                            }
                        }
                    }

                    return 0.0;
                }
                // Ignored when read-only; the value is clamped to 0 to 100 and passed with the old
                // one to AfterSetErledigt.
                set
                {
                    if (ReadOnly)
                        return;

                    double iOld = this.Erledigt;

                    if (value > 100.0)
                    {
                        value = 100.0;
                    }
                    else if (value < 0.0)
                    {
                        value = 0.0;
                    }

                    AfterSetErledigt(iOld, value);
                }
            }
			#endregion Erledigt
			#region Summe

			/// <summary>
			/// Planbetrag of the sum row, or 0 while there is none or it is detached.
			/// </summary>
			[DefaultValue(typeof (decimal), "0")]
			[Browsable(false)]
			public decimal Summe
			{
                get
                {
                    if (summenRow == null || summenRow.RowState == DataRowState.Detached)
                    {
                        return 0;
                    }

                    return (decimal)summenRow["Planbetrag"];
                }

                // Side costs are taken off both totals and each group's rate is scaled by new/old;
                // e.g. old 1100 and new 1600 with 100 side costs give factor 1500/1000 = 1.5, so a
                // row with Planbetrag 400 over 8 hours gets rate 75.
                set
                {
                    if (ReadOnly) return;

                    decimal dOld = this.Summe;

                    if (dOld != value)
                    {
                        // Sum(Nebenkosten) wird von Summe(MWD) abgezogen
                        var Nebenkosten = getDecimal(GetPlantbetragFromNebenkosten());

                        value = value - Nebenkosten;
                        dOld = dOld - Nebenkosten;

                        bool isUpdated = false;

                        // A remainder of zero or less is dropped unless the fixed-price box is
                        // read-only.
                        if (value <= 0 && !this.Auftrag.textboxFestpreis.ReadOnly)
                        {
                            return;
                        }

                        // Row events stay detached while many cells change, so per-cell handlers
                        // do not run for each rate written here.
                        removeRowEvents();

                        // With an old remainder of 0 no factor can be formed; only the sum is
                        // rebuilt.
                        if (dOld != 0)
                        {
                            double factor = System.Convert.ToDouble(value / dOld);
                            foreach (DataRow r in DataSet.Tables[0].Rows)
                            {
                                // Skips deleted and detached rows and rows whose group id is -1 or
                                // less.
                                if (r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached &&
                                    ((int) r["#mitarbeitergruppe"]) > -1)
                                {
                                    double dPlanbetrag = System.Convert.ToDouble(getDecimal(r["Planbetrag"]));
                                    double dPlanstd = getDouble(r["planstunden"]);
                                    // Rows without planned hours keep their rate but are still
                                    // recalculated.
                                    if (dPlanstd > 0)
                                    {
                                        r["stundensatz"] = System.Convert.ToDecimal(factor*dPlanbetrag/dPlanstd);
                                        isUpdated = true;
                                    }

                                    rowCalc(r);
                                }
                            }
                        }

                        CreateSumme();

                        addRowEvents();
                        // Counts as a change only if some rate was rewritten.
                        hasChanges = isUpdated;
                    }
                }
			}
			#endregion Summe
		    /// <summary>
		    /// Change flag added to the base HasChanges; cleared by SetSelect and rejectChanges.
		    /// </summary>
		    private bool hasChanges;

            

            /// <summary>
            /// Sum and side-cost rows read by Erledigt, Summe and GetPlantbetragFromNebenkosten.
            /// </summary>
            private System.Data.DataRow summenRow;
            private System.Data.DataRow nebenkostenRow;

		    private bool processRowCalc = false;
			private string _auftragsID = null;
			private decimal _nkVorbelegung = 0;

            /// <summary>
            /// A detached side-cost row counts as 0.
            /// </summary>
            private object GetPlantbetragFromNebenkosten()
            {
                if (nebenkostenRow.RowState == DataRowState.Detached)
                {
                    return decimal.Zero;
                }

                return nebenkostenRow["Planbetrag"];
            }

            /// <summary>
            /// Normalises a comma list of ids by parsing each as an int, e.g. " 12, 007" becomes
            /// "12,7"; any non-number throws, and null or empty is returned as is.
            /// </summary>
            private static string ToIdCsv(string csv)
            {
                if (string.IsNullOrEmpty(csv))
                {
                    return csv;
                }

                string[] ids = csv.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    ids[i] = int.Parse(ids[i].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                return string.Join(",", ids);
            }
		
			#region GBSchätzungListe, setXXX
			/// <summary>
			/// Selected rows are not summed separately and an empty sum shows as blank; leaving the
			/// grid runs the same handler as a cell change.
			/// </summary>
			public GBSchätzungListe() : base()
			{
				this.EnableAnsichten = false;

				summiereSelectedRows = false;
				summenNullText = "";
				this.DataGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
				this.DataGrid.Leave += DataGrid_CurrentCellChanged;
				this.DataGrid.DeletingRow += DataGrid_DeletingRow;
				MappingHeaderTextHash.Add("URSPR._STUNDENSATZ", GBML.ml_string(1812, "urspr. Stundensatz"));
				MappingHeaderTextHash.Add("AUFTRAGSTUNDEN", GBML.ml_string(1868, "Auftragstunden"));
				MappingHeaderTextHash.Add("AUFTRAGSWERT", GBML.ml_string(1869, "Auftragswert"));
				MappingHeaderTextHash.Add("PLANSTUNDEN", GBML.ml_string(1870, "Planstunden"));
				MappingHeaderTextHash.Add("PLANBETRAG", GBML.ml_string(1871, "Planbetrag"));
			}
			protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
			{
				if (IsReadOnlyCell(cs, row))
					return true;

				return base.isReadOnly(cs, row);
			}
			#endregion GBSchätzungListe, setXXX
			#region selectbase
			/// <summary>
			/// Builds the estimate query for the order, or in summary mode the order and its
			/// sections: estimate rows joined with booked hours and the rate table.
			/// </summary>
			protected override string selectbase
            {
                get
                {
                    string filter = ToIdCsv((Zusammenfassung)
                                   ? GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(_auftragsID))
                                   : _auftragsID);

                    // Booked Soll#Dauer per effective group (abrechnen_als if set, else the
                    // group), order and inside/outside flag.
                    var selectString = @"
SELECT ISNULL(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe) #Mitarbeitergruppe, 
			#Auftrag #xx, 
			GBTätigkeitsart.Aussen,
			SUM(Soll#Dauer) as bereits_gearbeitet
FROM GBTagezeile 
JOIN GBTätigkeitsart ON GBTätigkeitsart.ID=#Tätigkeitsart AND " + GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + @"
LEFT OUTER JOIN GBMitarbeiter ON GBMitarbeiter.ID=#Mitarbeiter 
WHERE #Auftrag IN (" + filter + @") 
GROUP BY isnull(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe), #Auftrag, GBTätigkeitsart.aussen";

                    // Picks the outside rate when either the booked hours or the estimate row are
                    // marked outside, otherwise the inside rate.
                    string stdsatz =
                        @"CASE WHEN A.Aussen =1 OR t.AUSSEN=1 THEN GBMitarbeitergruppeStundensatz.StundensatzAussen ELSE GBMitarbeitergruppeStundensatz.StundensatzInnen END";

                    // Stundensatz keeps a stored rate and falls back to the table rate;
                    // urspr._Stundensatz always shows the table rate; both money columns start at
                    // 0.
                    return
                        string.Format(
                                        @"
	t.ID, 
	t.#Auftrag,
	t.#Mitarbeitergruppe,  
	t.Aussen,
	isnull(t.Stundensatz,{2}) as Stundensatz, 
	{2} [urspr._Stundensatz],  
	A.bereits_gearbeitet as Auftragstunden, 
	convert(money,0) as Auftragswert, 
	t.Dauer as Planstunden, 
	convert(money,0) as Planbetrag, 
	t.Bemerkung as Bemerkung 

from GBSchätzung t  

left outer join({0}
) A on A.#Mitarbeitergruppe = t.#Mitarbeitergruppe and A.#xx=t.#Auftrag AND A.aussen=t.Aussen 

join GBMitarbeitergruppeStundensatz 
	on (GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=t.#Mitarbeitergruppe 
	or GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=A.#Mitarbeitergruppe) 
		AND GBMitarbeitergruppeStundensatz.#Stundensatz={1}",
                                         selectString, Auftrag.Stundensatz.SelectedValue, stdsatz);
                }
            }

		    protected override bool IsSameSelect(string select, string daSelect)
		    {
		        return true;
		    }
		    #endregion selectbase
		    #region SetSelect
		    /// <summary>
		    /// Loads rows, adds the sum and side-cost rows, calculates, then accepts calculated
		    /// edits so a freshly loaded list has no pending changes.
		    /// </summary>
		    public override void SetSelect(SelectEventArgs e)
			{
				if (DataSet != null)
				{
					removeRowEvents();
				}

				if(null != e.ElementId)
				{
					_auftragsID = e.ElementId;
				}

                object obj = GBDB.Instance.CreateCommand("select top 1 (id) from gbmitarbeitergruppe").ExecuteScalar();
                ReadOnly = obj is DBNull;

                base.SetSelect(e);
                bool mustBeReadOnly = ReadOnly;
                ReadOnly = false;
                DataTable schaetzung = DataSet.Tables[0];

                // Added once per table; duplicate group, order and outside flag raise a
                // ConstraintException, reported by checkAllExceptionMeldung.
                if (!schaetzung.Constraints.Contains("mitarbeitergruppe_auftrag_uk"))
				{
					var uk = new System.Data.UniqueConstraint("mitarbeitergruppe_auftrag_uk", new System.Data.DataColumn[]{schaetzung.Columns["#Mitarbeitergruppe"], schaetzung.Columns["#auftrag"], schaetzung.Columns["aussen"]});
					schaetzung.Constraints.Add(uk);
				}

				schaetzung.Columns["#Auftrag"].DefaultValue = _auftragsID;
				// Query-computed hours must be writable for the calculation below.
				schaetzung.Columns["Auftragstunden"].ReadOnly = false;

                string filter;
                if (Zusammenfassung)
				{
                    filter = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(_auftragsID));
				}
                else
                {
                    filter = _auftragsID;
                }

                // Side costs and fixed price are summed over the same id list as the estimate
                // rows.
                const string select = "select sum(Nebenkosten) as Nebenkosten, sum(Festpreis) as Festpreis from GBAuftrag where ID in ({0})";
                string sNebenkosten = string.Format(select, ToIdCsv(filter));
                object nebenkostenObj = DBNull.Value;
                object festpreisObj = DBNull.Value;
                using (var reader = GBDB.Instance.CreateCommand(sNebenkosten).ExecuteReader())
                {
                    if (reader.Read())
                    {
                        nebenkostenObj = reader["Nebenkosten"];
                        festpreisObj = reader["Festpreis"];
                    }
                }

                Auftrag.textboxFestpreis.Text = festpreisObj;
			    
				addGeleisteteStundenRow(DataSet.Tables[0]);
				addNebenkostenRow(DataSet.Tables[0], nebenkostenObj);

				tableCalc(DataSet.Tables[0]);
                CreateSumme();

				ReadOnly = mustBeReadOnly;
                removeRowEvents();
                // Rows changed only by the calculation are accepted so they are not saved as
                // edits.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row.RowState == DataRowState.Modified)
                    {
                        row.AcceptChanges();
                    }
                }
				// Rows still in Added state are saved at once and the list reloaded.
				if (ds.Tables[0].Select(null, null, DataViewRowState.Added).Length > 0)
				{
					SaveChanges();
					Requery();
				}
				// If focus sits on a child control, it is moved to the list itself.
				Control focusedControl = this.FindFocusedControl();
				if (null != focusedControl && focusedControl != this)
				{
					Focus();
				}
                addRowEvents();
				hasChanges = false;
			}

			#endregion SetSelect
			#region CreateColumnStyle
			/// <summary>
			/// The first switch sets editability and null rules, the second attaches the edit and
			/// commit handlers.
			/// </summary>
			protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
			{
				cs = base.CreateColumnStyle(c, cs);

				switch (c.ColumnName)
                {
                    case "Abschnitt":
                        c.ReadOnly = true;
                        cs.ReadOnly = true;
                        break;
                    case "urspr._Stundensatz":
                        c.AllowDBNull = true;
                        break;
                    case "Bemerkung":
                    case "Planstunden":
                    case "Stundensatz":
                    case "Planbetrag":
                    case "Auftragswert":
                        c.ReadOnly = false;
                        cs.ReadOnly = false;
                        break;
                    case "#Mitarbeitergruppe":
                        c.ReadOnly = false;
                        (cs.Control as GEObüroComboBox).DisplayTableChanged += comboboxMitarbeitergruppe_DisplayTableChanged;
                        break;
                }
                switch (c.ColumnName)
                {
                    case "Aussen":
                        cs.AfterCommit += csMitarbeitergruppe_AfterCommit;
                        ((CheckBox)cs.Control).ThreeState = false;
                        break;
                    case "Planbetrag":
                        cs.AfterCommit += cs_AfterCommit;
                        break;
                    case "Stundensatz":
						cs.BeforeEdit += csStundensatz_BeforeEdit;
						cs.AfterCommit += cs_AfterCommit;
						break;
					case "Planstunden":
						c.AllowDBNull = true;
						cs.AfterCommit += cs_AfterCommit;
						break;
				}

				return cs;
			}

			#endregion CreateColumnStyle

		    #region HasChanges
		    public override bool HasChanges()
		    {
		        return base.HasChanges() || hasChanges;
		    }
		    #endregion

		    #region checkAllExceptionMeldung
		    /// <summary>
		    /// A broken unique constraint means a group is listed twice.
		    /// </summary>
		    protected override string checkAllExceptionMeldung(Exception ex)
			{
				if(ex is ConstraintException)
				{
					return GBML.ml_string(2180, "Jede Mitarbeitergruppe darf nur einmal in der Tabelle enthalten sein.");
				}
				return base.checkAllExceptionMeldung(ex);
			}
			#endregion checkAllExceptionMeldung
			#region CheckAll
			/// <summary>
			/// Summary mode skips all checks; otherwise the sum is rebuilt and one message is shown
			/// for the first row without a group.
			/// </summary>
			public override bool CheckAll()
			{
				if(Zusammenfassung)
				{
					return false;
				}

				bool isError = base.CheckAll();
				if(_currentelem != null && null != DataSet)
				{
					CreateSumme();
					if(!isError)
					{
						foreach(DataRow r in DataSet.Tables[0].Rows)
						{
							if(r.RowState != DataRowState.Deleted && r["#Mitarbeitergruppe"] is DBNull)
							{
								ErrorMessage(GBML.ml_string(2181, "Eine Mitarbeitergruppe wurde nicht angegeben."));
								isError = true;
								break;
							}
						}
					}
				}
				return isError;
			}
			#endregion

			protected override void rejectChanges()
			{
				hasChanges = false;
				base.rejectChanges();
			}

			/// <summary>
			/// Deleted rows throw on their current values, so their original version is read
			/// instead.
			/// </summary>
			private object getRowObject(DataRow row, string columnName)
			{
				if(row.RowState == DataRowState.Deleted)
				{
					return row[columnName, DataRowVersion.Original];
				}
				return row[columnName];
			}
		}
		#endregion 
	}

    #endregion GBAuftrag
}
