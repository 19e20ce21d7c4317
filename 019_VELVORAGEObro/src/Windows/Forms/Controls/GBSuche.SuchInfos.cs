/*
 * Gives the search-criterion controls of GBSuche SuchInfo tags and runs the resulting SQL into the
 * results grid. Each tag pairs an optional join clause with a condition template, where $ marks
 * the position of the entered value. The add…SuchInfo methods set the tags for orders, addresses,
 * invoices, diary entries, documents and appointments. addDefaultSuchInfo then derives templates
 * from control type and name for untagged controls in a userdata container. doSuche loads the
 * results through the controller and can append sub-addresses; a data-source change rebinds the
 * grid and rebuilds captions and the context menu.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.BL.Context;
using VELVORA.Core.Collections.List;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data.List;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.List;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Dialog;
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Administration.Windows.Forms;
using VELVORA.Core.CoreProcesses;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Vorgangs;
using Autofac;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Services;
using VELVORA.Core.Data;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.Windows.Forms.Forms;
using DevExpress.XtraEditors;
using static VELVORA.GEObüro.Vorgangs.VorgangsManager;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Forms.Behaviors.Visualisieren;
using System.Collections.Generic;
using VELVORA.GEObüro.Extensions;
using VELVORA.GEObüro.Services.InitialCutoverPlan;
using GEObüro.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zusammenfassung für GBSuche.
	/// </summary>

	public partial class GBSuche : GBControl, IAuftragControl, IExecutor
	{
		#region Suchkriterien

		private void addAuftragSuchInfo()
		{
			// The first argument is a join clause, empty where the criterion needs none, and the
			// second is the condition; `like` templates let the user type their own wildcards.
			Auftrag_Auftragsnummer.Tag = new SuchInfo(string.Empty, "gbauftrag.nummer like '$'", false);
			// The condition uses an IN list, so the value is expected as a comma-separated list of
			// IDs; the join to gbauftragsart is added alongside it.
			Auftrag_Auftragsart.Tag = new SuchInfo("join gbauftragsart on gbauftragsart.id = gbauftrag.#auftragsart", "gbauftrag.#auftragsart in ($)", false);
			Auftrag_Objekt.Tag = new SuchInfo(string.Empty, "gbauftrag.objekt='$'");
			Auftrag_Abschnittsnr.Tag = new SuchInfo(string.Empty, "gbauftrag.Abschnitt=$");
			Auftrag_Abschnittsbez.Tag = new SuchInfo(string.Empty, "gbauftrag.Abschnittname='$'");
			Auftrag_Projekt.Tag = new SuchInfo("join gbprojekt on gbprojekt.id = gbauftrag.#projekt", "gbprojekt.ID = $");
			Auftrag_Betreff.Tag = new SuchInfo(string.Empty, "gbauftrag.betreff like '$'");
			Auftrag_Bearbeiter.Tag = new SuchInfo(string.Empty, "gbauftrag.#Mitarbeiter#verantwortlich in ($)");
			Auftrag_Adresse.Tag = new SuchInfo(string.Empty, "adr.#Adresse in ($)");
			Auftrag_Adresstyp.Tag = new SuchInfo(string.Empty, "adr.#adresstyp in($)");

			// All three invoice criteria carry the identical join text, so orders are matched
			// through their invoices whichever of them is filled in.
			Auftrag_Rechnung.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.nummer=$");
			Auftrag_Buchungszeichen.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.buchungszeichen='$'");
			Auftrag_Kostenstelle.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.#kostenstelle='$'");

			Auftrag_Bemerkung.Tag = new SuchInfo("join gbbemerkung on gbauftrag.id = gbbemerkung.#auftrag", "gbbemerkung.bemerkung like '$'");

			Auftrag_Lage.Tag = new SuchInfo(string.Empty, "gbauftrag.lage='$'");
			Auftrag_Land.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsLand in ($)");
			Auftrag_Bezirk.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsBezirk in ($)");
			Auftrag_Kreis.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsKreis in ($)");
			Auftrag_Gemeinde.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsGemeinde in ($)");
			Auftrag_Gemarkung.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#Gemarkung in ($)");
			Auftrag_Flur.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.flur='$'");
			Auftrag_Flurstück.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.flurstück='$'");
			Auftrag_Flurstücksinfo.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.#flurstücksinfo = '$'");

			// Both the join and the condition of the radius search are empty.
			Auftrag_Umkreissuche.Tag = new SuchInfo(string.Empty, string.Empty);

			checkBoxHauptaufträge.Tag = new SuchInfo(string.Empty, "gbauftrag.#auftrag#hauptauftrag is not null", false, true);
			checkBoxAbschnitte.Tag = new SuchInfo(string.Empty, "gbauftrag.abschnitt is null", false, true);
			checkBoxUnteraufträge.Tag = new SuchInfo(string.Empty, "gbauftrag.#auftrag#hauptauftrag is null" +
																	" or gbauftrag.abschnitt is not null", false, true);
			// Keeps only result rows whose three row counters are 1 or null, which gives at most
			// one row per order, address and parcel combination.
			checkBoxFirstRow.Tag = new SuchInfo(string.Empty,
				"(([AU-Zeile] = 1 OR [AU-Zeile] IS NULL) AND ([ADR-Zeile]=1 OR [ADR-Zeile] Is NULL) AND ([FLSTCK-Zeile] = 1 OR [FLSTCK-Zeile] IS NULL))", false, true);

			// Runs after the explicit assignments above; addDefaultSuchInfo only tags controls
			// whose Tag is still null, so it never overwrites them.
			addDefaultSuchInfo(Auftrag_AuftragUserdaten, "GBAuftragUserdaten");
		}

		private void addAdresseSuchInfo()
		{
			Adresse_Adressliste.Tag = new SuchInfo("join GBAdresseAdressliste al on GBAdresse.ID=al.#Adresse ", "al.#Adressliste in ($)");
			Adresse_Suchkriterium.Tag = new SuchInfo(string.Empty, "GBAdresse.ID in ($)");
			// The value is wrapped in % on both sides, so a number matches if it occurs anywhere
			// in Wert or _Wert.
			Adresse_Telefon.Tag = new SuchInfo(string.Empty, "GBAdresse.ID in (select #adresse from GBAdresseKommunikation where Wert like '%$%' or _Wert like '%$%' )");

			// The union collects address links made directly on an order and links made through a
			// cadastral district (joined to the order via GBAuftraggemarkung), so the type and
			// order criteria below match either path.
			string adrtypfrom = "join (select #Adresse, #Adresstyp, #Auftrag from GBAuftragAdresse union select GBLinkGemarkungAdresse.#Adresse, #Adresstyp, #Auftrag from GBLinkGemarkungAdresse left join GBAuftraggemarkung on GBLinkGemarkungAdresse.#Gemarkung=GBAuftraggemarkung.#Gemarkung ) as adrtyp on adrtyp.#Adresse=GBAdresse.ID";
			Adresse_Adresstyp.Tag = new SuchInfo(adrtypfrom, "adrtyp.#Adresstyp in ($)");
			Adresse_Auftrag.Tag = new SuchInfo(adrtypfrom, "adrtyp.#Auftrag in (select ID from GBAuftrag where Nummer like '$')");

			Adresse_Bemerkung.Tag = new SuchInfo(string.Empty, "GBAdresse.Bemerkung like '$'");
			Adresse_Hauptadressen.Tag = new SuchInfo(string.Empty, "GBAdresse.#Adresse#übergeordnet is null");
			Adresse_Unteradressen.Tag = new SuchInfo(string.Empty, "GBAdresse.#Adresse#übergeordnet is not null");
			Adresse_laufende_Adressen.Tag = new SuchInfo(string.Empty, "GBAdresse.Archiviert=0");
			Adresse_archivierte_Adressen.Tag = new SuchInfo(string.Empty, "GBAdresse.Archiviert=1");
			Adresse_nicht_automatisch.Tag = new SuchInfo(string.Empty, "GBAdresse.Dauernd=1");
			Adresse_AngelegtVon.Tag = new SuchInfo(string.Empty, "GBAdresse.Datum_angelegt>='$'");
			// Adding one day and comparing with < includes the whole end day: the same day in both
			// fields finds everything created on that day.
			Adresse_AngelegtBis.Tag = new SuchInfo(string.Empty, "GBAdresse.Datum_angelegt<dateadd(day, 1, '$')");

			// Both the turnover and turnover-date criteria share this join to the temporary table;
			// isnull(Umsatz,0) counts addresses without a row there as zero turnover.
			string umsatzfrom = "left join #tempBeträge on GBAdresse.ID=#tempBeträge.Adresse";
			Adresse_Umsatz_Von.Tag = new SuchInfo(umsatzfrom, "isnull(Umsatz,0)>=$");
			Adresse_Umsatz_Bis.Tag = new SuchInfo(umsatzfrom, "isnull(Umsatz,0)<=$");
			// The turnover-date controls carry only the join and no condition.
			Adresse_UmsatzDatum_Von.Tag = new SuchInfo(umsatzfrom, string.Empty);
			Adresse_UmsatzDatum_Bis.Tag = new SuchInfo(umsatzfrom, string.Empty);
			addDefaultSuchInfo(Adresse_AdressUserdaten, "GBAdresseUserdaten");
		}

		private void addRechnungSuchInfo()
		{
			Rechnung_von.Tag = new SuchInfo(string.Empty, "gbrechnung.nummer>=$");
			Rechnung_bis.Tag = new SuchInfo(string.Empty, "gbrechnung.nummer<=$");
			Rechnung_Datum_Von.Tag = new SuchInfo(string.Empty, "gbvorgang.datum>='$'");
			// dateadd(d,-1,datum) < value is the same as datum < value plus one day, so invoices
			// dated on the end day are included.
			Rechnung_Datum_Bis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,gbvorgang.datum)<'$'");

			// The amount range is tested against the still-open amount, Summe minus gezahlt.
			Rechnung_Betrag_Von.Tag = new SuchInfo(string.Empty, "(t.Summe-t.gezahlt)>=$");
			Rechnung_Betrag_Bis.Tag = new SuchInfo(string.Empty, "(t.Summe-t.gezahlt)<=$");

			Rechnung_Buchungszeichen.Tag = new SuchInfo(string.Empty, "GBRechnung.Buchungszeichen='$'");
			Rechnung_Kostenstelle.Tag = new SuchInfo(string.Empty, "GBRechnung.#Kostenstelle='$'");
			Rechnung_Adresse.Tag = new SuchInfo(string.Empty, "GBVorgang.#Adresse in ($)");
			Rechnung_Auftrag.Tag = new SuchInfo(string.Empty, "GBVorgang.#Auftrag IN ($) ");

			// An invoice counts as open when it has a due date (frist) but no end date.
			Rechnung_nur_Offene.Tag = new SuchInfo(string.Empty, "gbvorgang.frist is not null and gbvorgang.ende is null");

			Rechnung_öffentliche_Forderungen.Tag = new SuchInfo(string.Empty, "gbrechnung.öffentlich_rechtlich=1");
			Rechnung_private_Forderungen.Tag = new SuchInfo(string.Empty, "gbrechnung.öffentlich_rechtlich=0");
		}

		private void addTagebuchSuchInfo()
		{
			string tebtfrom = "join gbmitarbeiter on gbmitarbeiter.id=gbtagezeile.#mitarbeiter";
			// Only the employee criterion brings the join to gbmitarbeiter; the group and
			// department conditions below refer to gbmitarbeiter without a join of their own.
			Tagebuch_Mitarbeiter.Tag = new SuchInfo(tebtfrom, "gbtagezeile.#mitarbeiter in ($)", true);
			Tagebuch_Mitarbeitergruppe.Tag = new SuchInfo(string.Empty, "gbmitarbeiter.#mitarbeitergruppe in ($)");
			Tagebuch_Abteilung.Tag = new SuchInfo(string.Empty, "gbmitarbeiter.#abteilung in ($)");
			Tagebuch_Datum_Von.Tag = new SuchInfo(string.Empty, "gbtagezeile.datum>='$'");
			// Unlike the other date-range ends, this one compares with <=.
			Tagebuch_Datum_Bis.Tag = new SuchInfo(string.Empty, "gbtagezeile.datum<='$'");
			Tagebuch_Bemerkung.Tag = new SuchInfo(string.Empty, "gbtagezeile.bemerkung like '$'");
			Tagebuch_Tätigkeitsart.Tag = new SuchInfo(string.Empty, "gbtagezeile.#tätigkeitsart in ($)");
			Tagebuch_auftragsbezogen.Tag = new SuchInfo(string.Empty, "gbtagezeile.#auftrag is not null");
			Tagebuch_nichtauftragsbezogen.Tag = new SuchInfo(string.Empty, "gbtagezeile.#auftrag is null");
			Tagebuch_nichtabgerechneteStunden.Tag = new SuchInfo(string.Empty, "gbtagezeile.abgerechnet=0 AND gbtagezeile.#Auftrag is not null");
		}

		private void addDokumentSuchInfo()
		{
			Dokument_Name.Tag = new SuchInfo(string.Empty, "GBDokument.Name like '%$%'");
			// Matches the type with or without a leading dot, so entering pdf finds both pdf and
			// .pdf.
			Dokument_Typ.Tag = new SuchInfo(string.Empty, "GBDokument.Dokumenttyp = '$' OR GBDokument.Dokumenttyp = '.$'");
			// Uses the SQL Server full-text predicate CONTAINS; the value is put in double quotes
			// and is searched as a phrase.
			Dokument_Volltext.Tag = new SuchInfo(string.Empty, "contains (GBDokumentInfo._FSDaten,'\"$\"')");
			Dokument_Auftrag.Tag = new SuchInfo(string.Empty, "GBVorgang.#Auftrag = '$'");
			Dokument_Adresse.Tag = new SuchInfo(string.Empty, "GBVorgang.#Adresse = '$'");
			Dokument_Vorgangsart.Tag = new SuchInfo(string.Empty, "GBVorgang.#Vorgangsart = '$'");
			Dokument_VorgangBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,gbvorgang.datum)<'$'");
			Dokument_VorgangVon.Tag = new SuchInfo(string.Empty, "GBVorgang.Datum >= '$'");
		}

		private void addTerminSuchInfo()
		{
			Termin_Betreff.Tag = new SuchInfo(string.Empty, "GBTermin.Betreff like '%$%'");
			Termin_Ort.Tag = new SuchInfo(string.Empty, "GBTermin.Ort like '%$%'");
			Termin_Beschreibung.Tag = new SuchInfo(string.Empty, "GBTermin.Beschreibung like '%$%'");
			// The start bound is tested against datum_bis and the end bound against datum_von, so
			// every appointment that overlaps the range matches, not only those inside it.
			Termin_DatumVon.Tag = new SuchInfo(string.Empty, "GBTermin.datum_bis>='$'");
			Termin_DatumBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.datum_von)<'$'");
			Termin_Terminart.Tag = new SuchInfo(string.Empty, "GBTermin.#Terminart = '$'");
			Termin_Auftrag.Tag = new SuchInfo(string.Empty, "GBTermin.#Auftrag = '$'");
			// Resources sit in the link table gbterminressource, so they are matched through a
			// subquery on the appointment ID.
			Termin_Ressource.Tag = new SuchInfo(string.Empty, " gbtermin.id in (select #termin from gbterminressource where #ressource = $)");
			Termin_Ganztags.Tag = new SuchInfo(string.Empty, "GBTermin.AllDay = 1");
			Termin_ErledigtVon.Tag = new SuchInfo(string.Empty, "GBtermin.progress >= '$'");
			Termin_ErledigtBis.Tag = new SuchInfo(string.Empty, "GBTermin.progress <= '$'");
			Termin_MitarbeiterErstellt.Tag = new SuchInfo(string.Empty, "GBTermin.#Mitarbeiter#Erzeugt_Von = '$'");
			Termin_ErstelltAb.Tag = new SuchInfo(string.Empty, "GBTermin.erzeugt>='$'");
			Termin_ErstelltBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.erzeugt)<'$'");
			Termin_MitarbeiterGeändert.Tag = new SuchInfo(string.Empty, "GBTermin.#Mitarbeiter#Geändert_Von = '$'");
			Termin_GeändertAb.Tag = new SuchInfo(string.Empty, "GBTermin.geändert>='$'");
			Termin_GeändertBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.geändert)<'$'");
		}

		/// <summary>
		/// Walks the child controls of c and gives each untagged one a template on table tabName,
		/// chosen by the control's type. Recursion reaches a child's own children only if that
		/// child had no tag. Type tests run in order, so a control matching several tests gets the
		/// first matching template.
		/// </summary>
		private void addDefaultSuchInfo(Control c, string tabName)
		{
			foreach (Control c2 in c.Controls)
			{
				if (c2.Tag == null)
				{
					if (c2 is GBCheckBox)
					{
						// Checkboxes become a test for 1, e.g. a box named "Eilt sofort" gives
						// tabName.Eilt_sofort = 1.
						c2.Tag = new SuchInfo(string.Empty, tabName + "." + NormalizeColumnName(c2) + " = 1");
					}
					else if (c2 is GBTextBox)
					{
						string t = ((GBTextBox)c2).Typ;
						// Numeric text boxes compare unquoted with =; all other text boxes use a
						// quoted like.
						if (t == "System.Int32" || t == "System.Decimal" || t == "System.Double" || t == "System.Single")
						{
							c2.Tag = new SuchInfo(string.Empty, tabName + "." + NormalizeColumnName(c2) + " = $");
						}
						else
						{
							c2.Tag = new SuchInfo(string.Empty, tabName + "." + NormalizeColumnName(c2) + " like '$'");
						}
					}
					else if (c2 is GBDateTimePicker)
					{
						c2.Tag = new SuchInfo(string.Empty, tabName + "." + NormalizeColumnName(c2) + " = '$'");
					}
					else if (c2 is GBComboBoxUserdaten)
					{
						c2.Tag = new SuchInfo(string.Empty, tabName + "." + NormalizeColumnName(c2) + " like '$'");
					}
					else if (c2 is GBComboBox)
					{
						// When the combo's name does not start with its Typ, the column is
						// #Typ#Name. For example, Typ Mitarbeiter and name Prüfer give
						// tabName.#Mitarbeiter#Prüfer = $; otherwise the column is just #Name.
						if (!c2.Name.StartsWith(((BaseComboBox)c2).Typ))
						{
							c2.Tag = new SuchInfo(string.Empty, tabName + ".#" + ((BaseComboBox)c2).Typ + "#" + c2.Name.Replace(" ", "_") + " = $");
						}
						else
						{
							c2.Tag = new SuchInfo(string.Empty, tabName + ".#" + NormalizeColumnName(c2) + " = $");
						}
					}
					else if (c2 is ColorButton)
					{
						// Unlike the other branches, the name is used as is, without replacing
						// spaces.
						c2.Tag = new SuchInfo(string.Empty, tabName + "." + c2.Name + " = $");
					}
					if (c2.Controls.Count > 0)
					{
						addDefaultSuchInfo(c2, tabName);
					}
				}
			}
		}

		/// <summary>
		/// Column names are the control names with spaces turned into underscores.
		/// </summary>
		private string NormalizeColumnName(Control c2)
		{
			return c2.Name.Replace(" ", "_");
		}

		#endregion Suchkriterien

		#region DataSource

		/// <summary>
		/// Rebinding happens between BeginUpdate and EndUpdate so the grid redraws only once;
		/// EndUpdate sits in finally so an exception cannot leave the grid locked.
		/// </summary>
		private void ControllerOnDataSourceChanged(object? sender, EventArgs e)
		{
			try
			{
				gridControlErgebnisse.BeginUpdate();
				SetErgebnisDataSource();
				RefreshDistinct();
				RebuildColumnCaptions();
			}
			finally
			{
				gridControlErgebnisse.EndUpdate();
			}

			// The context menu is rebuilt after every data-source change.
			RegisterContextMenu();
		}

		private void RegisterContextMenu()
		{
			var formDetail = GetFormDetail();
			// Wrapped in Lazy so the repository and manager are only built when a menu entry first
			// asks for them; both share the same repository instance.
			var vorgangsartRepository = new Lazy<VorgangsartRepository>(() => new VorgangsartRepository(GBDB.Instance));
			var vorgangsartManager = new Lazy<VorgangsartManager>(() => new VorgangsartManager(vorgangsartRepository));
			var vorgangsManager = new VorgangsManager(vorgangsartRepository, vorgangsartManager) { StatusSpaltenName = null };
			
			// A fresh ContextMenu replaces the previous one, so entries from an earlier result do
			// not pile up.
			gridControlErgebnisse.ContextMenu = new ContextMenu();
			// The data source is passed as a lambda, so menu actions read the data current at
			// click time rather than at registration.
			var parameter = new AddSelectedRowsParameter(_ => new GridViewSelectableRows(gridViewErgebnisse),
				() => ergebnisViewModel.DataSource,
				gridViewErgebnisse);

			// Named conditions the menu can evaluate against the selected rows, e.g. to enable
			// invoice-only entries.
			parameter.Add("IsFibuVorgang", _ => GBVorgangsliste.IsFibuVorgangAusgewählt(parameter));
			parameter.Add("IsRechnungsVorgang", _ => GBVorgangsliste.IsRechnungsVorgangAusgewählt(parameter));
			parameter.Add("VorOrtTermin", _ => GBVorgangsliste.IsVorOrtTerminAusgewählt(parameter, vorgangsartRepository.Value));
			parameter.To(gridControlErgebnisse.ContextMenu);
			
			var teilenService = new TeilenService(GEObüroMain.gbform, GBDB.Instance, GBForm.GEObüroParameter, GEObüroMain.gbform.ProcessMessageManager);

			gridControlErgebnisse.ContextMenu
				.AddRowHeaderMonitor()
				.AddDokumente(gridViewErgebnisse, () => ergebnisViewModel.DataSource)
				.AddAdresse(gridViewErgebnisse, formDetail, () => ergebnisViewModel.DataSource, OnAktualisieren)
				.AddAufträge(gridViewErgebnisse, formDetail, () => ergebnisViewModel.DataSource, OnAktualisieren)
				.AddVorgänge(gridViewErgebnisse, GEObüroMain.gbform, parameter, vorgangsManager, GBVorgangsliste.EditXRechnung, teilenService)
				.AddVisualisieren(gridViewErgebnisse, () => ergebnisViewModel.DataSource, GetVisualisierungsArt);
		}

		/// <summary>
		/// Captions are reset to null before the manager sets them, so captions from a previous
		/// result do not carry over; ToArray takes a snapshot of the visible columns first.
		/// </summary>
		private void RebuildColumnCaptions()
		{
			var manager = autoGridColumnInitializerErgebnisse.AutoGridColumnManager;

			foreach (var column in gridViewErgebnisse.VisibleColumns.Cast<GridColumn>().ToArray())
			{
				column.Caption = null;
				manager.SetColumnCaption(column);
			}
		}

		private void RefreshDistinct()
		{
			gridControlErgebnisse.RefreshDataSource();
		}

		private void SetErgebnisDataSource()
		{
			// Unbinds first so the grid lets go of the old view before the new DataView is
			// attached.
			gridControlErgebnisse.DataSource = null;
			var dataView = new DataView(ergebnisViewModel.DataSource);
			// The loader filter is active only for small results: 49 rows turns it on, 50 turns it
			// off.
			autoGridColumnInitializerErgebnisse.ActiveLoaderFilter = dataView.Count < 50;
			gridControlErgebnisse.DataSource = dataView;
			autoGridColumnInitializerErgebnisse.LoadData(true);
		}

		private void doSuche(string sql)
		{
			// The distinct initializer stays unregistered until a search has loaded; an empty or
			// null SQL returns here and leaves it unregistered.
			distinctInitializer.Unregister();

			if (sql is null or { Length: 0 })
			{
				return;
			}

			gridViewErgebnisse.HideFindPanel();

			// Wenn die Such-Ergebnisse noch nicht existieren, Tab wieder einfügen
			if (!tabSuche.TabPages.Contains(tabErgebnis))
			{
				// The results tab may have been removed from the tab control, so it is put back
				// before results are shown.
				tabSuche.TabPages.Add(tabErgebnis);
			}

			try
			{
				gridControlErgebnisse.BeginUpdate();
				gridControlErgebnisse.DataSource = null;
				gridViewErgebnisse.Columns.Clear();
				var formDetail = GetFormDetail();
				// The search name comes from the detail form's selection combo and is set before
				// loading.
				controller.CurrentSuchName = formDetail.AuswahlCombo.Text;
				controller.LoadErgebnisse(sql);
				ergebnisViewModel.ShowErgebnisse();

				// Sub-addresses are appended only for address searches with the
				// include-sub-addresses box checked.
				if (suchObjekt.Name == "Adresse")
				{
					if (AdresseInklUnteradressen.Checked.Equals(true))
					{
						ReloadForUnteradressen(controller.DataTableErgebnisse, sql);
					}
				}

				RestoreBarSettings();
				distinctInitializer.Register();

				if (GetRowCount() == 0)
				{
					this.InfoMessage(ML.ml.ml_string(2479, "nichts gefunden"));
				}
				else
				{
					tabSuche.SelectedTab = tabErgebnis;
					gridViewErgebnisse.ClearSelection();
					SetStatus();
				}
			}
			catch (OleDbException ex)
			{
				// Database errors show the full SQL text along with the message.
				userCommunicator.Error("Suche", "Fehler in der Datenbankabfrage: " + ex.Message + "\n\n" + sql);
			}
			catch (Exception ex)
			{
				userCommunicator.Error("Suche", "Bei der Ausführung der Suche trat ein Fehler auf:\n" + ex.Message, ex);
			}
			finally
			{
				gridControlErgebnisse.EndUpdate();
				// Forces a garbage collection and waits for finalizers after each search.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
		}

		/// <summary>
		/// Fügt die Unteradressen der Ergebnisse hinzu
		/// </summary>
		private void ReloadForUnteradressen(DataTable dataTableErgebnisse, string sql)
		{
			// Collects the _Adresse value of every result row as the starting set.
			ArrayList ids = new();
			foreach (DataRow row in dataTableErgebnisse.Rows)
			{
				ids.Add(row["_Adresse"]);
			}

			// The same list is passed as both the seen set and the start set, so it grows in
			// place; what comes back holds only the newly found descendants.
			ids = GetUnteradressenIDs(ids, ids);

			if (ids.Count > 0)
			{
				// Removes the join text held in the join field from the statement.
				if (!string.IsNullOrEmpty(join))
				{
					sql = sql.Replace(join, "");
				}

				// Rebuilds the shared where text: the archive filters are applied again and the
				// found IDs are added.
				@where = string.Empty;

				addquery(Adresse_archivierte_Adressen);
				addquery(Adresse_laufende_Adressen);

				addwhere("GBAdresse.ID in (" + string.Join(",", ids.ToArray()) + ") ", true);

				// Cuts off the beforeQuery prefix and the Umsatz column, then keeps the text
				// before "where" and from "order" on. For example, "…from GBAdresse where X order
				// by Name" becomes prefix + "…from GBAdresse " + new where + "order by Name". If
				// either keyword is missing, IndexOf returns -1, Substring throws, and doSuche's
				// catch reports it.
				string v = sql.Substring(beforeQuery.Length).Replace(", Umsatz", "");

				int iwhere = v.IndexOf("where");
				string temp = v.Substring(0, iwhere);

				int iorder = v.IndexOf("order");
				string temprder = v.Substring(iorder);

				sql = beforeQuery + temp + @where + temprder;
				
				// Loads the sub-address query through the controller's second loading method and
				// shows the results again.
				controller.AddLoadErgebnisse(sql);
				ergebnisViewModel.ShowErgebnisse();
			}
		}

		/// <summary>
		/// Finds all descendants of ids level by level; alle holds every ID seen so far, so an ID
		/// is never added twice and cycles end. For example, ids [5] with children 7 and 8, where 7
		/// has child 9, returns [7,8,9].
		/// </summary>
		private ArrayList GetUnteradressenIDs(ArrayList alle, ArrayList ids)
		{
			var ret = new ArrayList();
			if (ids.Count > 0)
			{
				string idstr = string.Join(",", ids.ToArray());
				string script = "select ID from GBAdresse where #adresse#übergeordnet in (" + idstr + ")";
				using (var cmd = GBDB.Instance.CreateCommand(script))
				{
					using (var dr = cmd.ExecuteReader())
					{
						var row = new ArrayList();
						while (dr.Read())
						{
							var id = dr["ID"];
							if (!alle.Contains(id))
							{
								alle.Add(id);
								row.Add(id);
							}
						}
						ret.AddRange(row);
						// Recurses only on the IDs new at this level; an empty row list returns an
						// empty list and stops.
						var sub = GetUnteradressenIDs(alle, row);
						ret.AddRange(sub);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns objID followed by all its descendant IDs as a comma-separated string. For
		/// example, 3 with children 4 and 6, where 4 has child 10, gives "3,4,6,10".
		/// </summary>
		public static string GetUnterobjektIDs(object objID, UnterobjektArt objArt)
		{
			var s = new StringBuilder(objID.ToString());

			getUnterobjektIDs(s, new[] {objID}, objArt);

			return s.ToString();
		}

		private static void getUnterobjektIDs(StringBuilder s, object[] ids, UnterobjektArt obj)
		{
			StringBuilder script;
			// Adresse follows the parent-address column; every other UnterobjektArt follows the
			// main-order column of GBAuftrag.
			if (obj == UnterobjektArt.Adresse)
			{
				script = new StringBuilder("SELECT ID FROM GBAdresse WHERE #Adresse#übergeordnet IN (");
			}
			else
			{
				script = new StringBuilder("SELECT ID FROM GBAuftrag WHERE #Auftrag#Hauptauftrag IN (");
			}

			foreach (object o in ids)
			{
				script.Append(o);
				script.Append(',');
			}

			// Turns the trailing comma into the closing parenthesis; ids is never empty here,
			// since the first call passes one ID and recursion happens only when idlist has
			// entries.
			script[script.Length - 1] = ')';

			var idlist = new ArrayList();

			using (OleDbCommand cmd = GBDB.Instance.CreateCommand(script.ToString()))
			{
				using (OleDbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						s.Append(',');
						s.Append(dr.GetValue(0));
						idlist.Add(dr.GetValue(0));
					}
				}
			}

			if (idlist.Count > 0)
			{
				getUnterobjektIDs(s, idlist.ToArray(), obj);
			}
		}

		#endregion DataSource
	}
}
