/*
 * Configures the process list of an order control and maps its rows to the database.
 * CreateColumnStyle attaches per-column handlers that later run as the user edits: BeforeEdit
 * narrows or blocks input, AfterCommit recalculates dates and status through vorgangsManager, and
 * BeforePaint colours rows. vorgangsArtSpalteComboBox is stored during column creation and reused
 * by Vorgangsart_BeforeEdit, so that style must exist before any edit of that column. isReadOnly
 * locks rows once they have a Datum, and CheckAll validates deletions and additions before saving.
 * The private Add, Modify, Update and Delete helpers turn single rows into Vorgang objects or SQL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using Word = Microsoft.Office.Interop.Word;
using System.Linq;
using ml = VELVORA.GEObüro.ML.ml;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Vorlagen.Dokumente;
using VELVORA.GEObüro.Windows.Forms.UI;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.IO.Manager;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.IO;
using System.Data.OleDb;
using VELVORA.GEObüro.Data.Abrechnung.Vorgang;
using VELVORA.Core.Collections.Generic;
using Super = VELVORA.GEObüro.Windows.Forms.GEObüroMain;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Domain.Repositories;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
	{
		
		#region Klasse GBVorgangListe
		public partial class GBVorgangListe : GBXXXListe
		{
			/// <summary>
			/// When a column is matched by an empty case such as "Datum" or "Geplant", the incoming
			/// cs is returned unchanged and base.CreateColumnStyle is not called. If that cs is
			/// null, the column gets no style and no BeforePaint handler.
			/// </summary>
			protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
			{
				switch (c.ColumnName)
				{
					case "Ende":
						cs = base.CreateColumnStyle(c, cs);
						cs.BeforeEdit += new DataGridBeforeEditEventHandler(Ende_BeforeEdit);
						cs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
						cs.Control.DoubleClick += new EventHandler(Ende_DoubleClick);
						break;
					case "Frist":
						cs = base.CreateColumnStyle(c, cs);
						cs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
						break;
					case "Status":
						// The DataColumn is made writable so code such as Datum_DoubleClick can
						// assign Status. The style itself is read-only, so the user cannot type
						// into the cell.
						cs = base.CreateColumnStyle(c, new Windows.Forms.Components.GBDataGridImageColumnStyle(new GBComboBoxImageVorgang()));
						c.ReadOnly = false;
						cs.ReadOnly = true;
						break;
					case "#Dokument":
						var dokumentColumnStyle = new Windows.Forms.Components.DokumentColumnStyle();
						dokumentColumnStyle.AllowNew = true;
						// The handler cancels adding a document to a row that has no Datum.
						dokumentColumnStyle.AddingNewDokument += new System.ComponentModel.CancelEventHandler(Dokument_AddingNewDokument);
						cs = base.CreateColumnStyle(c, dokumentColumnStyle);
						break;
					case "#Benutzer#Bearbeiter":
						c.DefaultValue = GBForm.UserID;
						cs = base.CreateColumnStyle(c, cs);
						break;
					case "#Vorgangsart":
						cs = base.CreateColumnStyle(c, cs);
						cs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
						cs.BeforeEdit += new DataGridBeforeEditEventHandler(Vorgangsart_BeforeEdit);
						// The combobox is kept for Vorgangsart_BeforeEdit, which narrows this base
						// filter. The base filter admits ID 1 and every ID from 10 upward.
						vorgangsArtSpalteComboBox = cs.Control as GBComboBox;
						vorgangsArtSpalteComboBox.Filter = "ID = 1 or ID>=10";
						break;
					case "EditDatum":
						// DefaultValue holds the time at which this style is built, not the time
						// each row is added.
						c.DefaultValue = DateTime.Now;
						c.ReadOnly = false;
						c.Caption = "Datum";
						cs = base.CreateColumnStyle(c, cs);
						// The display shows both date and time: the culture's short date pattern,
						// a space, then its short time pattern.
						cs.Format = System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortDatePattern + 
							" " + System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortTimePattern;
						cs.Control.TextChanged += new EventHandler(Datum_TextChanged);
						cs.Control.DoubleClick += new EventHandler(Datum_DoubleClick);
						cs.AfterCommit += new Core.Forms.Components.DataGridAfterCommitEventHandler(Datum_AfterCommit);
						break;
					case "Korrespondenznr":
						cs = base.CreateColumnStyle(c, cs);
						break;
					case "#Auftrag":
						cs = base.CreateColumnStyle(c, cs);
						// Without an objektID there is nothing to filter by, so the style keeps no
						// order handlers.
						if (cs == null || objektID == null)
							break;
						cs.BeforeEdit += new DataGridBeforeEditEventHandler(Auftrag_BeforeEdit);
						cs.BeforePaint += new DataGridBeforePaintEventHandler(Auftrag_BeforePaint);
						((GBComboBoxAuftrag)cs.Control).Filter = GBAdresse.AdressenAuftragsFilter(objektID);
						break;
					case "#Adresse":
						cs = base.CreateColumnStyle(c, cs);
						// When AlleAdressenFürVorgänge is set, the filter is skipped and every
						// address stays selectable.
						if (cs == null || objektID == null || GEObüroMain.GBEinstellungen.AlleAdressenFürVorgänge)
							break;
						int[] adressenIds = IdConverter.ConvertToIntArray(objektID);
						((GBComboBoxAdresse)cs.Control).Filter = AuftragsAdressenFilter(adressenIds);
						break;
					case "#Rechnungsdaten":
						cs = base.CreateColumnStyle(c, cs);
						cs.HeaderText = "Ansatz";
						break;
					case "Bemerkung":
						cs = base.CreateColumnStyle(c, new GBDataGridMultiLineTextBoxColumn());
						break;
					case "#Vorgang#übergeordnet":
						break;
					case "Datum":
						break;
					case "VorOrtTermin":
						break;
					case "Geplant":
						break;
					case "AdresseEditierbar":
						break;
					case "AuftragEditierbar":
						break;
					default:
						cs = base.CreateColumnStyle(c, cs);
						break;
				}
				// Every style that was built gets the status-based text colouring from
				// cs_BeforePaint.
				if (cs != null)
				{
					cs.BeforePaint += new DataGridBeforePaintEventHandler(cs_BeforePaint);
					switch (c.ColumnName)
					{
						case "#GEOgrafHistorie":
							(cs as GBDataGridComboBoxColumn).ComboboxTypFormOpening += GBVorgangListe_ComboboxTypFormOpening;
							cs.HeaderText = ml.ml_string(4682, "GEOgraf-Aktion");
							break;
						case "#GEOgrafProjekt":
							new GEOgrafProjektColumnCommand(cs as GBDataGridComboBoxColumn);
							cs.HeaderText = ml.ml_string(4683, "GEOgraf-Projekt");
							break;
					}                    
				}
				return cs;
			}

			/// <summary>
			/// For a row tied to an order, the query returns the process types not listed in
			/// GBAuftragsartVorgangsart for that order's Auftragsart. If it returns 11 and 12, the
			/// filter becomes "(ID = 1 or ID&gt;=10) and (ID in (11,12))". An empty result adds "ID
			/// is null", which leaves the list empty.
			/// </summary>
			private void Vorgangsart_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
			{
				// The as int? conversion yields null for DBNull, which sends rows without an order
				// to the plain base filter.
				int? auftragsId = (e.Row as DataRowView).Row["#Auftrag"] as int?;
				if (auftragsId is int)
				{
					string sqlString = string.Format($"select ID from GBVorgangsart" +
										@$"
												where ID not in (select #Vorgangsart from GBAuftragsartVorgangsart where #Auftragsart = (select #Auftragsart from GBAuftrag where ID = {auftragsId.Value}))");
					DataTable dt = new DataTable();
					using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sqlString))
					{
						adapter.Fill(dt);
					}
					var filterString = string.Join(",", dt.Select().Select(o => o["ID"].ToString()));
					vorgangsArtSpalteComboBox.Filter = filterString.Length == 0 ? "(ID = 1 or ID>=10) and (ID is null)" : $"(ID = 1 or ID>=10) and (ID in ({filterString}))";
				}
				else
				{
					vorgangsArtSpalteComboBox.Filter = "ID = 1 or ID>=10";
				}
			}

			/// <summary>
			/// The default form never opens. If the row holds a GEOgraf history id, the parent
			/// order switches to its GEOgraf tab and selects that entry.
			/// </summary>
			private void GBVorgangListe_ComboboxTypFormOpening(object sender, CancelEventArgs e)
			{
				e.Cancel = true;                
				var row = (System.Data.DataRowView)((GBGrid)(sender as VELVORA.GEObüro.Windows.Forms.Components.GBDataGridComboBoxColumn).DataGridTableStyle.DataGrid).CurrencyManager.Current;
				if (row["#GEOgrafHistorie"] is int)
				{
					var auftragsintance = GetAuftrag();
					auftragsintance.tab.SelectedTabPage = auftragsintance.Geograf;
					(auftragsintance.FirstControlFrom(auftragsintance.Geograf) as GBBasisListe).SetCurrentRow((int)row["#GEOgrafHistorie"]);
				}
			}

			private void Dokument_AddingNewDokument(object sender, CancelEventArgs e)
			{
				// Hti.Row comes from the grid's hit test and is negative when the pointer is not
				// over a row.
				int rowIndex = Grid.Hti.Row;
				if (rowIndex >= 0)
				{
					var r = ((DataView)Grid.CurrencyManager.List)[rowIndex];
					if (r != null && r["Datum"] is DBNull)
					{
						e.Cancel = true;
					}
				}
			}

			/// <summary>
			/// Only the date part is kept when the day changes. With a previous value of 14:30 on
			/// day A, picking day B yields day B at 00:00. Picking another time on the same day
			/// keeps that time. lastDatum holds the previous value for this comparison.
			/// </summary>
			private void Datum_TextChanged(object sender, EventArgs e)
			{
				var cb = sender as GBDateTimePicker;
				if (cb.DateTime.Date != lastDatum.Date)
				{
					cb.DateTime = cb.DateTime.Date;
				}
				lastDatum = cb.DateTime;
			}

			/// <summary>
			/// A double-click marks the process as done right now. Datum and EditDatum get the
			/// current time, the picker shows it, and Status is set to 0. The row stays in edit
			/// mode after BeginEdit.
			/// </summary>
			private void Datum_DoubleClick(object sender, EventArgs e)
			{
				var row = Grid.CurrencyManager.Current as DataRowView;
				var cb = sender as GBDateTimePicker;
				row.BeginEdit();
				row["Datum"] = row["EditDatum"] = DateTime.Now;
				cb.Value = row["EditDatum"];
				row["Status"] = 0;
			}

			private void Datum_AfterCommit(CustomDataGridColumnStyle sender, Core.Forms.Components.DataGridColumnStyleEventArgs e)
			{
				var row = e.Row as DataRowView;
				// vorgangsManager.SetDatumFor updates the row from the newly committed date.
				vorgangsManager.SetDatumFor(row.Row);
			}

			/// <summary>
			/// Status 2 is always painted as overdue. Status 4 compares the end of the planned day
			/// with now: a plan at 10:00 becomes 00:00 of the following day, and the row turns
			/// overdue only after that moment. Every other status keeps the default brush.
			/// </summary>
			private void cs_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
			{
				DataRowView row = (DataRowView)e.Row;
				if (row["Status"] is int status)
					switch (status)
					{
						default:
							break;
						case 2:
							e.ForeBrush = GBComboBoxVorgang.BRUSH_Überschritten;
							break;
						case 4:
							DateTime geplant = (DateTime)row["geplant"];
							geplant = geplant.Add(-geplant.TimeOfDay).AddDays(1);

							if (geplant < DateTime.Now)
							{
								e.ForeBrush = GBComboBoxVorgang.BRUSH_Überschritten;
							}
							else
							{
								e.ForeBrush = GBComboBoxVorgang.BRUSH_GeplantPünktlich;
							}
							break;
					}
			}

			private void Auftrag_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
			{
				// For a row without an order, any cancel is cleared, so an order can still be
				// picked.
				if ((e.Row as DataRowView).Row["#Auftrag"] is System.DBNull)
					e.Cancel = false;
			}

			private void Auftrag_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
			{
				// An empty order cell is painted with the window background, so it looks editable.
				if ((e.Row as DataRowView).Row["#Auftrag"] is System.DBNull)
					e.BackBrush = System.Drawing.SystemBrushes.Window;
			}

			/// <summary>
			/// A row becomes locked once it is not new and has a Datum. #Adresse and #Auftrag stay
			/// editable while their Editierbar flag is not false; a DBNull flag counts as editable,
			/// because false.Equals(DBNull) is false. Vorgangsart can be edited only on new rows.
			/// </summary>
			protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
			{
				switch (cs.MappingName)
				{
					case "#Benutzer#Bearbeiter":
					case "EditDatum":
						return !isNeueZeile(row) && !(row["Datum"] is System.DBNull);
					case "#Adresse":
						return (false.Equals(row["AdresseEditierbar"])) && (!isNeueZeile(row) && !(row["Datum"] is System.DBNull));
					case "#Auftrag":
						return (false.Equals(row["AuftragEditierbar"])) && (!isNeueZeile(row) && !(row["Datum"] is System.DBNull));
					case "#Vorgangsart":
						return !isNeueZeile(row);
					case "#Dokument":
					case "Buchungszeichen":
					case "Korrespondenznr":
					case "#GEOgrafProjekt":
					case "#GEOgrafHistorie":
						return true;
					default:
						return base.isReadOnly(cs, row);
				}
			}

			protected override void copyRowColumnData(DataColumn column, object data, DataRow destRow)
			{
				if (column.ColumnName == "Korrespondenznr")
					return; // Kopieren auf keinen Fall

				// Vorgangsart values below 10 are copied as 0, so 5 becomes 0 while 12 stays 12.
				if (column.ColumnName == "#Vorgangsart" && (int)data < 10)
				{
					data = 0;
				}
				base.copyRowColumnData(column, data, destRow);
			}

			protected override void OnDragDrop(DragEventArgs drgevent)
			{
				base.OnDragDrop(drgevent);
				string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
			}

			/// <summary>
			/// For Vorgangsart 2 to 9, Ende cannot be edited while it is empty; once it is filled
			/// it stays editable. The row is taken from _bm.Current, not from e.Row.
			/// </summary>
			private void Ende_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
			{
				DataRowView row = _bm.Current as DataRowView;
				object o = row.Row["#Vorgangsart"];
				if ((o is int) && ((int)o >= 2 && (int)o <= 9))
				{
					e.Cancel = (row.Row["Ende"] is System.DBNull); 
				}
			}		
			
			/// <summary>
			/// An empty document cell is painted as editable only when the BSDOKU module is
			/// licensed and the list is not read-only.
			/// </summary>
			private void Dokument_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
			{
				if (sender.MappingName == "#Dokument")
				{
					DataRowView row = (e.Row as DataRowView);
					if (GEObüroMain.LizenzManager.Module.BSDOKU && row["#Dokument"] is System.DBNull && !ReadOnly)
					{
						e.BackBrush = System.Drawing.SystemBrushes.Window;
					}
				}
			}

			private void cs_AfterCommit(CustomDataGridColumnStyle sender, Core.Forms.Components.DataGridColumnStyleEventArgs e)
			{
				DataRowView row = _bm.Current as DataRowView;
				if (row != null)
				{
					// The start date used for comparison is Datum, else Geplant, else EditDatum.
					object geplanterTermin = (row["Datum"] is System.DBNull) ? ((row["Geplant"] is System.DBNull) ? row["EditDatum"] : row["Geplant"]) : row["Datum"];
					switch (sender.MappingName)
					{
						// A changed type stamps _erzeugt and refreshes the dates. Only new rows
						// get a deadline: with a start on day X and GetFrist returning 14, Frist
						// becomes X plus 14 days, and then the status is recomputed.
						case "#Vorgangsart":
							row.Row["_erzeugt"] = DateTime.Now;
							vorgangsManager.SetDatumFor(row.Row);
							if (!row.IsNew)
							{
								return; // bei neuen Vorgängen wird eine Frist gesetzt
							}
							object o = row.Row["#Vorgangsart"];
							if (o is int && geplanterTermin is DateTime)
							{
								int? neueFrist = null;
								neueFrist = new Data.Models.VorgangsartRepository(GBDB.Instance).GetFrist((int)o);

								// A null deadline compares as false here, so both null and 0 leave
								// Frist untouched.
								if (neueFrist > 0)
								{
									row.Row["Frist"] = ((DateTime)geplanterTermin).AddDays(neueFrist.Value);
									vorgangsManager.SetStatus(row.Row);
								}
							}
							return;
						case "Ende":
						case "Frist":
							break;
						default:
							return;
					}
					// Ende and Frist are compared with the start by calendar day only, so the same
					// day is accepted. An earlier day clears the value and shows an error;
					// otherwise the status is recomputed.
					if ((geplanterTermin is System.DateTime) && !(row[sender.MappingName] is System.DBNull))
					{
						DateTime planungsdatum = (DateTime)geplanterTermin;
						DateTime datum = (DateTime)row[sender.MappingName];
						if (planungsdatum.Date > datum.Date)
						{
							row[sender.MappingName] = System.DBNull.Value;
							ErrorMessage(string.Format(ml.ml_string(2168, "Das {0}-Datum muss hinter dem Start-Datum liegen!"), sender.HeaderText));
						}
						else
							vorgangsManager.SetStatus(row.Row);
					}
				}
			}

			/// <summary>
			/// These checks run only when the base checks pass. A deleted row that has an original
			/// Datum and Vorgangsart 2 to 5 is restored with RejectChanges, and an added row with
			/// neither an order nor an address is flagged. Any error shows one shared message, and
			/// the method returns true.
			/// </summary>
			public override Boolean CheckAll()
			{
				Boolean hasError = base.CheckAll();
				if (!hasError)
				{
					if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
					{
						foreach (DataRow row in ds.Tables[0].Rows)
						{
							// A deleted row can be read only through its Original version.
							if ((row.RowState == DataRowState.Deleted) && (row["Datum", DataRowVersion.Original] is DateTime) && ((int)row["#Vorgangsart", DataRowVersion.Original] >= 2
								&& (int)row["#Vorgangsart", DataRowVersion.Original] <= 5))
							{
								row.RowError = ml.ml_string(2169, "Rechnungsvorgänge dürfen nicht gelöscht werden !");
								row.RejectChanges();
								hasError = true;
							}
						}
						foreach (DataRow row in ds.Tables[0].Select("", "", DataViewRowState.Added))
						{
							if (row["#Auftrag"] is DBNull && row["#Adresse"] is DBNull)
							{
								row.RowError = "Vorgänge müssen einem Auftrag oder einer Adresse zugeordnet sein.";
								hasError = true;
							}
						}
					}
					if (hasError)
						ErrorMessage("Die Daten können nicht gespeichert werden. Bitte korrigieren Sie Ihre Eingaben.");
				}
				return hasError;
			}

			/// <summary>
			/// The row's date comes from Datum; EditDatum is used only when there is neither a
			/// Datum nor a Geplant value. An empty Bearbeiter falls back to the current user.
			/// </summary>
			private void AddVorgang(DataRow row)
			{
				Vorgang vorgang = new Vorgang();
				if (row["#Vorgangsart"] is int)
				{
					int vorgangsartId = (int)row["#Vorgangsart"];
					vorgang.VorgangsartId = vorgangsartId;
				}
				if (row["Datum"] is DateTime)
				{
					DateTime datum = (DateTime)row["Datum"];
					vorgang.SetDatumMitZeit(datum);
				}
				else if (!(row["Geplant"] is DateTime))
				{
					if (row["EditDatum"] is DateTime)
					{
						DateTime datum = (DateTime)row["EditDatum"];
						vorgang.SetDatumMitZeit(datum);
					}
				}
				vorgang.Frist = row["Frist"] is DateTime ? (DateTime)row["Frist"] : Vorgang.DateTimeNotSet;
				vorgang.Ende = row["Ende"] is DateTime ? (DateTime)row["Ende"] : Vorgang.DateTimeNotSet;
				if (row["Geplant"] is DateTime)
				{
					vorgang.Geplant = (DateTime)row["Geplant"];
				}
				vorgang.Bemerkung = row["Bemerkung"] as string;
				if (row["#Dokument"] is int)
				{
					int dokumentId = (int)row["#Dokument"];
					vorgang.DokumentId = dokumentId;
				}
				if (row["#Auftrag"] is int)
				{
					int auftragId = (int)row["#Auftrag"];
					vorgang.AuftragId = auftragId;
				}
				if (row["#Adresse"] is int)
				{
					int adresseId = (int)row["#Adresse"];
					vorgang.AdresseId = adresseId;
				}
				vorgang.BenutzerId = row["#Benutzer#Bearbeiter"] is int ? (int)row["#Benutzer#Bearbeiter"] : GBForm.UserID;
				int id = vorgang.Save(row, GetCaption());
				// The returned id is written back only if no row in the table already carries it,
				// so two rows never share an ID.
				if (ds.Tables[0].Select("ID = " + id) .Length == 0)
				{
					row["ID"] = id;
				}
			}

			private void DeleteVorgang(DataRow row)
			{
				// All values are read from the Original version, because the row is already
				// deleted.
				int originaldId = (int)row["ID", DataRowVersion.Original];
				bool istAufgabe = row["Datum", DataRowVersion.Original] is DBNull;
				Vorgang.DeleteConnectedAppointments(originaldId, null);

				if ((int)row["#Vorgangsart", DataRowVersion.Original] >= 6
					&& (int)row["#Vorgangsart", DataRowVersion.Original] <= 9
					&& row["#Vorgang#übergeordnet", DataRowVersion.Original] is int
					&& !istAufgabe)
				{
					// The date is formatted as yyyyMMdd, so the query matches bookings from that
					// day's midnight up to, but not including, the next midnight.
					string abgerechnetAm = ((DateTime)row["Datum", DataRowVersion.Original]).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
					string sql = $@"
delete gbbuchung
where datum>='{abgerechnetAm}' and datum<dateadd(dd,1,'{abgerechnetAm}') and #buchungsart=4
	and #rechnung=(
		select id
		from gbrechnung
		where #vorgang={row["#Vorgang#übergeordnet", DataRowVersion.Original]}
	)";
					GBDB.Instance.ExecuteNonQuery(sql);
				}
				else if (istAufgabe)
				{
					// A task (a row with no Datum) is deleted directly, and AcceptChanges then
					// drops it from the table. If the delete throws, the exception is swallowed
					// and the row stays pending.
					try
					{
						GBDB.Instance.ExecuteNonQuery("delete from gbvorgang where ID = " + originaldId);
						// Datensatz konnte gelöscht werden -> alles ok
						row.AcceptChanges();
					}
					catch
					{
					}
				}
				else if ((int)row["#Vorgangsart", DataRowVersion.Original] == 256)
				{
					string sqlStatement = $"delete gbangebot where #vorgang={originaldId}";
					GBDB.Instance.ExecuteNonQuery(sqlStatement);
				}
				if (!istAufgabe)
				{
					DeleteXDRUVorgänge(originaldId);
				}
			}

			/// <summary>
			/// The statements run in this order: first the info rows of documents belonging to
			/// child processes of type 10004, then those child processes, then every GBDokument no
			/// longer referenced by GBVorgang, GBDruckliste or GBDokumentInfo. That last statement
			/// also removes orphaned documents that belong to other processes.
			/// </summary>
			private void DeleteXDRUVorgänge(int vorgangsId)
			{
				string sqlStatement1 = $@"
DELETE GBDokumentInfo
WHERE #Dokument IN (
	SELECT #Dokument
	FROM GBVorgang WITH (NOLOCK)
	where #vorgang#übergeordnet={vorgangsId} AND #Vorgangsart={10004}
);";
				string sqlStatement2 = $@"
delete GBVorgang
where #vorgang#übergeordnet={vorgangsId} AND #Vorgangsart={10004};
";
				string sqlStatement3 = @"
DELETE GBDokument
FROM GBDokument
left join GBVorgang ON GBVorgang.#Dokument = GBDokument.ID
left JOIN GBDruckliste ON GBDruckliste.#Dokument = GBDokument.ID
left JOIN GBDokumentInfo ON GBDokumentInfo.#Dokument = GBDokument.ID
WHERE GBVorgang.ID is NULL AND GBDruckliste.ID IS NULL AND GBDokumentInfo.ID IS NULL;
";
				GBDB.Instance.ExecuteNonQuery(sqlStatement1);
				GBDB.Instance.ExecuteNonQuery(sqlStatement2);
				GBDB.Instance.ExecuteNonQuery(sqlStatement3);
			}

			private void ModifyVorgang(DataRow row)
			{
				Vorgang vorgang = new Vorgang((int)row["ID"]);
				// Changes are saved only while the order is unchanged or the process has no
				// parent; otherwise RejectChanges restores the row. An empty Bearbeiter is stored
				// as -1 here, whereas AddVorgang falls back to the current user.
				if (vorgang.AuftragId.Equals(row["#Auftrag"]) || (vorgang.VorgangÜbergeordnet == 0))
				{
					vorgang.VorgangsartId = (int)row["#Vorgangsart"];
					vorgang.AuftragId = row["#Auftrag"] is int ? (int)row["#Auftrag"] : 0;
					vorgang.AdresseId = row["#Adresse"] is int ? (int)row["#Adresse"] : 0;
					if (row["Datum"] is DateTime)
					{
						DateTime datum = (DateTime)row["Datum"];
						vorgang.SetDatumMitZeit(datum);
					}
					else
					{
						// Without a Datum, the row's geplant value is cast to DateTime and stored
						// as the planned date.
						vorgang.Geplant = (DateTime)row["geplant"];
					}
					vorgang.Frist = row["Frist"] is DateTime ? (DateTime)row["Frist"] : Vorgang.DateTimeNotSet;
					vorgang.Ende = row["Ende"] is DateTime ? (DateTime)row["Ende"] : Vorgang.DateTimeNotSet;
					vorgang.Bemerkung = row["Bemerkung"] as string;
					if (row["#Dokument"] is int)
					{
						int dokumentId = (int)row["#Dokument"];
						vorgang.DokumentId = dokumentId;
					}
					vorgang.BenutzerId = row["#Benutzer#Bearbeiter"] is int ? (int)row["#Benutzer#Bearbeiter"] : -1;
					vorgang.Save(row, GetCaption());
				}
				else
				{
					row.RejectChanges();
				}
			}

			private void UpdateGBVorgang(DataRow row)
			{
				// Only the columns after "#Vorgang#übergeordnet" and before "_DatumNull" are
				// written; the range runs to the end of the table if "_DatumNull" is absent. A
				// column is included only if it is writable and its lowercase name is in
				// spaltenNamenLower.
				int start = row.Table.Columns.IndexOf("#Vorgang#übergeordnet") + 1;
				int end = row.Table.Columns.IndexOf("_DatumNull");
				if (end < 0)
				{
					end = row.Table.Columns.Count;
				}
				string setExp = string.Empty;
				var parameters = new List<OleDbParameter>();
				for (int i = start; i < end; i++)
				{
					DataColumn column = row.Table.Columns[i];
					string columnName = column.ColumnName;
					if (!(column.ReadOnly) && spaltenNamenLower.Contains(columnName.ToLower()))
					{
						// A modified row writes only the values that changed. If Frist and Ende
						// changed on ID 7, the command is "update GBVorgang set Frist=?, Ende=?
						// where ID=7", with the parameters added in the same order.
						if ((row.RowState != DataRowState.Modified) || (!row[column, DataRowVersion.Current].Equals(row[column, DataRowVersion.Original])))
						{
							if (setExp.Length > 0)
							{
								setExp += ", ";
							}
							setExp += columnName + "=?";
							parameters.Add(GBDB.Instance.CreateParameter(row[row.Table.Columns[i]]));
						}
					}
				}
				if (setExp.Length > 0)
				{
					var cmd = GBDB.Instance.CreateCommand($"update GBVorgang set {setExp} where ID={row["ID"]}");
					cmd.Parameters.AddRange(parameters.ToArray());
					// Any affected-row count other than 1 is reported as a concurrency conflict.
					if (cmd.ExecuteNonQuery() != 1)
					{
						throw new System.Data.DBConcurrencyException();
					}
				}
			}

			/// <summary>
			/// Builds a DataTable.Select filter for planned rows of the same type, order and
			/// address. For type 12 and order 5 it yields "Datum is null and [#Vorgangsart] = 12
			/// and [#Auftrag] = 5".
			/// </summary>
			private string GetGeplanteVorgängeConditionFor(DataRow row)
			{
				string condition = string.Format("Datum is null and [#Vorgangsart] = {0}", row["#Vorgangsart"]);
				if (row["#Auftrag"] is int)
				{
					condition += string.Format(" and [#Auftrag] = {0}", row["#Auftrag"]);
				}
				if (row["#Adresse"] is int)
				{
					condition += string.Format(" and [#Adresse] = {0}", row["#Adresse"]);
				}
				return condition;
			}

			/// <summary>
			/// Each added row that has a Datum but no geplant value is merged into a matching
			/// planned row if one exists. The planned row with the earliest geplant value receives
			/// the current time as its Datum, and the added row is deleted; deleting an Added row
			/// removes it from the table entirely.
			/// </summary>
			private void RemoveEqualAddedRows()
			{
				DataRow[] datumRows = ds.Tables[0].Select("Datum is not null and geplant is null", "", DataViewRowState.Added);
				foreach (DataRow dr in datumRows)
				{
					string condition = GetGeplanteVorgängeConditionFor(dr);
					DataRow[] matchingRows = ds.Tables[0].Select(condition, "geplant");
					if (matchingRows.Length > 0)
					{
						matchingRows[0]["Datum"] = DateTime.Now;
						dr.Delete();
					}
				}

			}
		} 
		#endregion

	}
}
