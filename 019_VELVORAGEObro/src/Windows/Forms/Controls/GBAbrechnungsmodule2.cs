/*
 * Drives the billing-module screen, where the user picks an order and builds a billing estimate
 * (Ansatz) from calculation entries. It builds the right-click menu for the service grid and hooks
 * up the grid, combobox, dock, HTML editor and save events. It also handles first-time setup of
 * the hosting FormDetail and copying and pasting of calculations. Adding a new Ansatz is guarded
 * by access rights and the chosen order. The isNeu field links Addnew and Requery, so the base
 * requery is skipped while a new row is being set up.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls;

using Data;
using DevExpress.Utils.Menu;
using Forms;
using global::Contracts.Data.ERechnung;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.UI.Types;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Validations;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.CRUD.Validations;
using VELVORA.Core.Forms.DataGrid;
using VELVORA.Core.Forms.Html;
using VELVORA.Core.Forms.MenuBar;
using VELVORA.Core.Forms.Validations;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.KoStatWeb;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Abrechnungsmodule.Standard.Converter;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Scan;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Contracts.Faktura.BusinessObjects;
using VELVORA.GEObüro.Contracts.Faktura.Enums;
using VELVORA.GEObüro.Contracts.Plugin.Provider;
using VELVORA.GEObüro.Controllers;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Gaeb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.KoStatCommunication;
using VELVORA.GEObüro.Lizenz;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Trafo;
using VELVORA.GEObüro.Trafo.Pruefung;
using VELVORA.GEObüro.Trafo.Pruefung.XRechnungen;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Auftrag.Forms;
using VELVORA.GEObüro.Windows.Forms.Plugins;
using VELVORA.GEObüro.XRechnungen.Ausgabe;
using VELVORA.Lizenzierung;
using VELVORA.Ressource;
using VELVORA.Terminkalender.Contracts.CRM;
using VELVORA.Terminkalender.Contracts.Faktura;
using VELVORA.TrafoLib.Geometry;
using VELVORA.TrafoLib.Pruefung;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static VELVORA.Core.Extensions.RectangleExtensions;
using static VELVORA.IO.ETabs;
using AutoAuswahl = VELVORA.GEObüro.Abrechnungsmodule.Base.AnsatzKonfigurationen.AutoAuswahl;
using DXMenuItem = DevExpress.Utils.Menu.DXMenuItem;
using IAbrechnungsmodul = Abrechnungsmodule.Base.IAbrechnungsmodul;
using IconListExtenders = Navigation.Extenders.IconListExtenders;
using ILeistung = Contracts.Data.ILeistung;
using Kostenträger = Data.Kostenträger;
using MenuItem = System.Windows.Forms.MenuItem;
using MLkey = VELVORA.GEObüro.ML.MLkey.GBAbrechnungsmodule;
using RechnungsadresseVariablen = VELVORA.GEObüro.Contracts.Faktura.StaticStrings.RechnungsadresseVariablen;
using Settings = Properties.Settings;
using Task = System.Threading.Tasks.Task;
using XRheaderData = VELVORA.GEObüro.Data.XRheaderData;

public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
{
	/// <summary>
	/// Keeps the Artikelstamm item in a local so the Popup handler can enable it only when exactly
	/// one grid row is selected, because OpenArtikelstamm reads just the first selected row.
	/// </summary>
	private ContextMenu CreateLeistungsauswahlContextMenu()
	{
		var leistungsauswahlContextMenu = new ContextMenu() 
		{ 
			MenuItems = 
			{
				new MenuItem(ml.ml_string(2563, "Übernehmen"), itemLeistungÜbernehmen_Click),
			},
		};

		var openArtikelstamm = new MenuItem(ml.ml_string(46, "Artikelstamm öffnen …"), itemArtikelstammÖffnen_Click);
		leistungsauswahlContextMenu.MenuItems.Add(openArtikelstamm);

		leistungsauswahlContextMenu.MenuItems.Add(new MenuItem("-"));
		// Both favourites entries are handled by leistungsFavoritenInitializer, not by this
		// control.
		leistungsauswahlContextMenu.MenuItems.Add(new("In Favoritenliste übernehmen", leistungsFavoritenInitializer.AddToFavoriten_Click));
		leistungsauswahlContextMenu.MenuItems.Add(new("Neue Favoritenliste erstellen", leistungsFavoritenInitializer.AddToNewFavoriten_Click));

		leistungsauswahlContextMenu.Popup += (sender, e) =>
		{
			openArtikelstamm.Enabled = gridViewLeistungen.GetSelectedRows().Length == 1;
		};

		return leistungsauswahlContextMenu;
	}

	/// <summary>
	/// Only the right button opens the menu; the hit info is worked out from the click position in
	/// grid coordinates.
	/// </summary>
	private void gridControlLeistungsAuswahl_MouseDown(object sender, MouseEventArgs e)
	{
		if(e.Button == MouseButtons.Right)
			ShowLeistungZuweisenMenu(gridViewLeistungen.CalcHitInfo(new Point(e.X, e.Y)));
	}

	private void ShowLeistungZuweisenMenu(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi)
	{
		// The menu opens only over a row or a row cell; any other hit area opens nothing.
		if(hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.Row || hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
		{
			leistungsauswahlContextMenu.Show(gridControlLeistungsAuswahl, hi.HitPoint);
		}
	}

	private void itemArtikelstammÖffnen_Click(object sender, EventArgs e)
		=> OpenArtikelstamm();

	/// <summary>
	/// Casts the first selected row to ILeistung and opens the Artikelstamm entry for its
	/// ArtikelstammId.
	/// </summary>
	private void OpenArtikelstamm()
	{
		var selectedRows = gridViewLeistungen.GetSelectedRows();
		var artikel = (ILeistung)gridViewLeistungen.GetRow(selectedRows[0]);
		OpenArtikelstamm(artikel.ArtikelstammId);
	}

	/// <summary>
	/// Raises OnSelected with the target name "Artikelstamm" and the record id, leaving navigation
	/// to whoever handles that event.
	/// </summary>
	private void OpenArtikelstamm(int id)
		=> OnSelected(new("Artikelstamm", id));

	private void itemLeistungÜbernehmen_Click(object sender, EventArgs e)
	{
		// Taking over a service runs executorLeistung with no sender or arguments.
		executorLeistung.Execute(null, null);
	}

	private void dockManager1_PopupMenuShowing(object sender, DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs e)
	{
		// Adds a reset entry to every popup menu the dock manager shows.
		e.Menu.Items.Add(new DXMenuItem(ml.ml_string(4630, "Dockpanels zurücksetzen"), RearrangeDockpanels));
	}

	private void RearrangeDockpanels(object? sender, EventArgs e)
	{
		// Puts the dock panels back to the layout stored in dockPanelSettings.
		dockPanelSerializationHelper.RestoreLayout(dockManager1, dockPanelSettings);
	}

	/// <summary>
	/// With no filter the table's DefaultView is used; otherwise a new view holds only the current
	/// rows that match the filter. All unbilled rows end up selected. NebenkostenBerechnung rows
	/// are cleared first, so the second pass selects and reassigns them again. false.Equals means
	/// rows whose abgerechnet or Auswahl is DBNull match neither pass.
	/// </summary>
	private void SetAuswahl(NebenkostenTableHelper helper, string filter = null)
	{
		DataView dv = filter == null ? helper.DataTable.DefaultView : new DataView(helper.DataTable, filter, null, DataViewRowState.CurrentRows);

		foreach(DataRowView r in dv.Cast<DataRowView>())
			if(r.Row["_Berechnung"] is NebenkostenBerechnung)
				if(false.Equals(r.Row["abgerechnet"]))
				{
					r.Row["Auswahl"] = false;
					helper.ZuweisenBerechnung(r.Row);
				}

		foreach(DataRowView r in from DataRowView r in dv
								 where false.Equals(r["Auswahl"]) &&
								 false.Equals(r["abgerechnet"])
								 select r)
		{
			r["Auswahl"] = true;
			helper.ZuweisenBerechnung(r.Row);
		}
	}

	private void InitComboBox()
	{
		//Workaround: Auswahl.Leave-Event beim Schließen nicht auslösen
		comboboxAuftrag.LetzteClicked += (_, __) => comboboxAuftrag.Focus();
		comboboxAuftrag.DoubleClick += Auftrag_DoubleClick;
		comboBoxKostenträger.DoubleClick += comboBoxKostenträger_DoubleClick;
	}

	/// <summary>
	/// The local Load handler runs once, because it unsubscribes itself. It records the hash code
	/// of the hosting form. UmsatzsteuerConverter can then ask whether the main window's active MDI
	/// child is this form.
	/// </summary>
	private void InitEvents()
	{
		void GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack(object? sender, EventArgs e)
		{
			Load -= GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack;
			var form = FindForm();
			var hash = form.GetHashCode();
			UmsatzsteuerConverter.GBAbrechnungsmoduleAktiv = () =>
			{
				var activeMdi = GEObüroMain.gbform.ActiveMdiForm;
				return activeMdi is { } && activeMdi.GetHashCode() == hash;
			};
		}

		GEObüroMain.gbform.KonfigurationsAenderung += gbform_KonfigurationsAenderung;
		// Saved is subscribed on GBControl itself, so GBControl_Saved removes the handler once
		// this control is disposed.
		GBControl.Saved += GBControl_Saved;
		((DevExpress.XtraGrid.Views.Grid.GridView)gridControlContainerNebenkosten.GridControl.MainView).EndSorting += GBAbrechnungsmodule_EndSorting;

		Load += GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack;
	}

	private void GBAbrechnungsmodule_EndSorting(object sender, EventArgs e)
	{
		NebenkostenSortChanged();
	}

	private void checkEditSortierung_CheckedChanged(object sender, EventArgs e)
	{
		NebenkostenSortChanged();
	}

	/// <summary>
	/// Sort settings are written into the Ansatz configuration before the rebuild, so the rebuilt
	/// list uses the new order.
	/// </summary>
	private void NebenkostenSortChanged()
	{
		NebenkostenSortInfosToAnsatzkonfiguration();
		Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
	}

	private void InitAbrechnungsartenListe()
	{
		abrechnungsartenListe.AbrechnungsHelper.AfterRebuild += AbrechnungsHelper_AfterRebuild;
		abrechnungsartenListe.AbrechnungsHelper.BeforeRebuild += AbrechnungsHelper_BeforeRebuild;
	}

	/// <summary>
	/// The document list is read-only: no delete, insert or row moving. The Nummer column shows a
	/// hand cursor.
	/// </summary>
	private void InitBasislisteDokumente()
	{
		basislisteDokumente.DataGrid.AllowDelete = false;
		basislisteDokumente.DataGrid.AllowNew = false;
		basislisteDokumente.DataGrid.AllowRowMoving = false;
		basislisteDokumente.AddHandCursorColumn("Nummer");
		basislisteDokumente.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);
	}

	private void InitBegleittextKontextmenü()
	{
		//Textbausteine, Attacher von GBAbrechnungsmodul instanzieren
		string pfad = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "Textbau");
		this.htmlDesignerKopf.InitTextbausteineMenuItem(pfad);
		this.htmlDesignerFuss.InitTextbausteineMenuItem(pfad);
	}

	private void InitStylesheet()
	{
		// The initializers are created only for their effect on the controls; the instances are
		// not kept.
		new CssHtmlControlInitializer(htmlDesignerFuss);
		new CssHtmlControlInitializer(htmlDesignerKopf);
	}

	/// <summary>
	/// Refreshes only when a refresh was requested and the saved object is a GBAuftrag with this
	/// control's order ID. The flag is cleared after every save, including saves of other orders.
	/// </summary>
	private void GBControl_Saved(object? sender, EventArgs e)
	{
		if(IsDisposed)
		{
			GBControl.Saved -= GBControl_Saved;
		}
		else if(ShouldRefreshDatenTables && sender is GBAuftrag auftrag && auftrag.GetID() == AuftragsID)
		{
			RefreshDatenTables();
			FindForm().Activate();
		}

		ShouldRefreshDatenTables = false;
	}

	/// <summary>
	/// Does nothing in the designer. Sales-tax fields are set up before the base initialisation,
	/// and InitForm comes after it, once the hosting FormDetail exists.
	/// </summary>
	public override void InitializeForFirstUsage()
	{
		if(!this.DesignMode)
		{
			InitUmsatzsteuer();
			base.InitializeForFirstUsage();
			InitForm();
			comboboxAuftrag.Focus();

			// Only with KoStatWeb active does closing the form check for unsent KoStat data.
			if(GEObüroMain.GBEinstellungen.IsKoStatWebAktiv())
				FindForm().FormClosing += Validate_KostatDatenSenden;

			abrechnungsartenListe.InitializeForFirstUsage();
		}
	}

	/// <summary>
	/// Asks only when data is waiting; a yes clicks the KoStat button. The close itself is not
	/// cancelled either way.
	/// </summary>
	private void Validate_KostatDatenSenden(object? sender, FormClosingEventArgs e)
	{
		if(koStatManager.CountDataToSend() > 0)
		{
			if(userCommunicator.Question("Kostat", "Es sind noch nicht gesendete Kostat-Daten vorhanden.\r\nMöchten Sie diese nun senden?", true))
			{
				simpleButtonKostat.PerformClick();
			}
		}
	}

	private void InitUmsatzsteuer()
	{
		UmsatzsteuerFieldsVisible();

		comboBoxUmsatzsteuer.EnumType = typeof(UstSatz);
		// Handlers run in subscription order, so the configuration already holds the new rate when
		// checkBoxUst_CheckedChanged runs.
		comboBoxUmsatzsteuer.SelectedValueChanged += (_, __) => AnsatzKonfigurationen.UstSatzAuswahl = (UstSatz)comboBoxUmsatzsteuer.SelectedValue;
		comboBoxUmsatzsteuer.SelectedValueChanged += checkBoxUst_CheckedChanged;
	}

	private void UmsatzsteuerFieldsVisible()
	{
		// Shown when an old tax rate exists, or when the current configuration already uses the
		// old rate. Example: UmsatzsteuerAlt is 0 and UstSatzAuswahl is alt, so the fields stay
		// visible. With no configuration loaded, only the first test counts.
		var visible = AbrechnungsartBerechnung.SteuerInfo.UmsatzsteuerAlt != 0f ||
					  (AnsatzKonfigurationen is { } && AnsatzKonfigurationen.UstSatzAuswahl == UstSatz.alt);

		labelUstSatz.Visible = visible;
		comboBoxUmsatzsteuer.Visible = visible;
	}

	private void InitForm()
	{
		// Requires the hosting form to be a FormDetail; the cast throws otherwise.
		var form = (FormDetail)FindForm();
		form.AutoLoad = false;
		form.OnlineHelpName = "Module";

		//panelParameter in eigenes Panel, welches verschiebbar ist, verschieben
		Controls.Remove(panelParameter);
		panelParameter.Dock = DockStyle.Fill;
		form.AuswahlPanel.Controls.Add(panelParameter);
		form.AllowLeaveEmpty = true;

		//Eventhandler anhängen
		form.FormClosing += mainForm_FormClosing;
		form.Activated += form_Activated;
		ReadyForLoadingChanged += mainForm_Shown;
		// The output menu does not open when the user lacks the call right for "Vorlagen".
		contextMenuStripAusgabe.Opening += (sender, e) => e.Cancel = !GEObüroMain.getZugriffsRecht("Vorlagen", true).Aufrufen.Erlaubt;

		//Initialize Wrapper für Favoriten Textbox
		WrapperControlEditorAttacher attacher = new(form, autoGridColumnInitializerFavorit.AutoGridColumnManager.RepositoryItemAdapter, autoGridColumnInitializerFavorit.AutoGridColumnManager.Executor);
		attacher.AttachEditor(editorWrapperControlFavoritArtikelLabel);
		leistungsFavoritenInitializer.InitBinding(editorWrapperControlFavoritArtikelLabel, dockPanelFavoriten);
	}

	/// <summary>
	/// Keeps an open calculation-type window in front when the main form is activated, restoring it
	/// if minimised.
	/// </summary>
	private void form_Activated(object sender, EventArgs e)
	{
		if(abrechnungsartForm != null && abrechnungsartForm.Visible)
		{
			abrechnungsartForm.Activate();
			if(abrechnungsartForm.WindowState == FormWindowState.Minimized)
				abrechnungsartForm.WindowState = FormWindowState.Normal;
			abrechnungsartForm.BringToFront();
		}
	}

	/// <summary>
	/// Runs on ReadyForLoadingChanged: controls stay disabled until an order is chosen, and the
	/// last order used is restored.
	/// </summary>
	private void mainForm_Shown(object? sender, EventArgs e)
	{
		EnableControls(false);
		comboboxAuftrag.Focus();
		SetAuftragsfilter();
		ResetLastSelection();
		SetButtonIcons();
	}

	private void SetAuftragsfilter()
	{
		// Users without the right to create new records see only orders that already have rows in
		// GBRechnungsdaten.
		if(!GEObüroMain.getZugriffsRecht(Name, true).Neu.Erlaubt)
			comboboxAuftrag.Filter = "GBAuftrag.ID in (SELECT #Auftrag FROM GBRechnungsdaten)";
	}

	/// <summary>
	/// Counts the GBRechnungsdaten rows for the order; any count above 0 means an Ansatz exists.
	/// </summary>
	private bool ExistAnsatz(int auftragsID)
	{
		var statement = $"SELECT COUNT(#Auftrag) anzahl FROM GBRechnungsdaten WHERE #auftrag={auftragsID}";

		return Convert.ToInt32(GBDB.Instance.CreateCommand(statement).ExecuteScalar()) > 0;
	}

	private void ResetLastSelection()
	{
		// Restores the last order from the combobox history; when there is no int id, the
		// selection is set to DBNull.
		var id = FormDetail.GetLastHistoryItem(comboboxAuftrag);
		if(id is int idInt)
			SetAuftragsId(idInt);
		else
			comboboxAuftrag.SelectedValue = DBNull.Value;
	}

	private void SetAuftragsId(int id)
	{
		var zugriff = GEObüroMain.getZugriffsRecht(Name, true);
		// Without the Neu right, an order with no existing Ansatz is not selected, because such a
		// user could not create one.
		if(!zugriff.Neu.Erlaubt && !ExistAnsatz(id))
			comboboxAuftrag.SelectedValue = default;
		else
			comboboxAuftrag.SelectedValue = id;
		comboBoxAnsatz.SetFilter();

		// With no Ansatz entries after filtering, the combobox is loaded through the order's Leave
		// handler.
		if(comboBoxAnsatz.Items.Count == 0)
			Auftrag_Leave_LoadAnsatzCombobox(this, EventArgs.Empty);
	}

	private void SetButtonIcons()
	{
		simpleButtonKtReload.Image = Icons16.Aktualisieren_16x16;
	}

	/// <summary>
	/// Pastes the copied calculations, dropping those that are not licensed. With nothing copied,
	/// the base paste runs instead.
	/// </summary>
	public override bool OnEinfuegen()
	{
		if(ansatzKopie != null)
		{
			var berechnungen = ansatzKopie.Berechnungen.Where(o => IsLizensiert(o));
			abrechnungsartenListe.AddAbrechnungsartBerechnungen([.. berechnungen]);
			return true;
		}
		return base.OnEinfuegen();
	}

	/// <summary>
	/// A calculation counts as licensed only if its module exists and is licensed, and its GUID is
	/// not in that module's UnlicensedGuids. A null module gives false.
	/// </summary>
	private bool IsLizensiert(AbrechnungsartBerechnung berechnung)
	{
		if(berechnung.Abrechnungsmodul != null && berechnung.Abrechnungsmodul.IsLizenziert)
			return !berechnung.Abrechnungsmodul.UnlicensedGuids.Contains(berechnung.GUID.ToString());

		return false;
	}

	/// <summary>
	/// Copies the selected calculations or, when none are selected, the current and standard ones.
	/// One fixed GUID and every SummenBerechnung are left out. Distinct keeps a calculation found
	/// in both lists only once, by the type's equality.
	/// </summary>
	public override bool OnKopieren()
	{
		ansatzKopie = new();
		List<AbrechnungsartBerechnung> daten = [];

		var selektierteBerechnungen = abrechnungsartenListe.SelectedBerechnungen;
		if(selektierteBerechnungen.Length > 0)
		{
			daten.AddRange(selektierteBerechnungen);
		}
		else
		{
			daten.AddRange(abrechnungsartenListe.AbrechnungsHelper
														   .CurrentBerechnungen
															.Concat(abrechnungsartenListe.AbrechnungsHelper.StandardBerechnungen)
														);
		}

		daten = [.. daten.Where(berechnung => berechnung.GUID.ToString() != "c8d24009-febd-4f6a-bcc3-66fe7b0fa671" &&
												!(berechnung is SummenBerechnung)).Distinct()]; //Summen

		ansatzKopie.Berechnungen = daten;
		ansatzKopie.XMLKonfiguration = XMLKonfiguration;
		ansatzKopie.Name = AnsatzKonfigurationen.Ansatzname;
		return base.OnKopieren();
	}

	protected override void Addnew()
	{
		// isNeu stays true while the new row is set up, so Requery skips the base requery. It is
		// reset on every exit path.
		isNeu = true;
		if (GEObüroMain.getZugriffsRecht(Name, true).Neu.Erlaubt && !dataUpdate)
		{
			// An empty selection or -1 means no order is chosen.
			if (comboboxAuftrag.SelectedValue is null || (comboboxAuftrag.SelectedValue.Equals(-1)))
			{
				ErrorMessage(ml.ml_string(1856, "Wählen Sie bitte zuerst einen Auftrag."));
				isNeu = false;
				return;
			}
			comboBoxAnsatz.Focus();


			// The new row must exist before its #Auftrag is set. It is then numbered and given its
			// output and Rechnungsdaten. The list is rebuilt only when an automatic fee or
			// document selection is active.
			base.Addnew();
			((DataRowView)_bm.Current)["#Auftrag"] = comboboxAuftrag.SelectedValue;
			SetBenutzereinstellungenForAnsatz();
			NextAnsatzNummer();
			SelectDefaultAusgabe();
			InitRechnungsdaten();
			if(AnsatzKonfigurationen.NebenkostenAutoÜbernahmegebühr != AutoAuswahl.Nein || AnsatzKonfigurationen.NebenkostenAutoUnterlagen != AutoAuswahl.Nein)
				abrechnungsartenListe.AbrechnungsHelper.Rebuild();

			RefreshEigenschaftenAnzeige();

			AnsatzkonfigurationCollapseGroups();
			FocusAbrechnungstable();
			ClearHtmlDesignerWorkaround();
			GaebImport(true);
		}
		isNeu = false;
	}

	private void FocusAbrechnungstable()
	{
		abrechnungsartenListe.Focus();
	}

	private void SetBenutzereinstellungenForAnsatz()
	{
		//Werte für Ausgabe der Vorlagesteuerelemente setzen
		if(checkBoxUst.DefaultValue != null)
		{
			checkBoxUst.Checked = checkBoxUst.DefaultValue;
		}
		XMLKonfiguration = null;
	}

	private void ClearHtmlDesignerWorkaround()
	{
		//XamlException bei vorhandenem BegleitText beheben indem BodyHtml mit leerem String initialisiert wird.
		htmlDesignerKopf.BodyHtml = "";
		htmlDesignerFuss.BodyHtml = "";
	}

	/// <summary>
	/// Joins services with modules by RechnungsmodulId. In the orderby, false sorts before true, so
	/// the Standard, LV and HOAI modules come last. A module whose Kurzname equals modulToExpand's
	/// comes first. The rest sort by the first two characters ascending, then the remainder
	/// descending. For example, "AB20" comes before "AB10". Kurzname needs at least two characters,
	/// or Substring throws.
	/// </summary>
	private bool ExpandFirstModul(IAbrechnungsmodul modulToExpand = null)
	{
		IAbrechnungsmodul[] abrechnungsmodule = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies();
		var ersteLeistung = (from leistung in leistungsAuswahlController.Leistungen
						join modul in abrechnungsmodule on leistung.RechnungsmodulId equals modul.ID
						orderby modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul",
						modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul",
						modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.HO1308.HoaiAbrechnungsmodul",
						modul.Kurzname != modulToExpand?.Kurzname,
						modul.Kurzname.Substring(0, 2),
						modul.Kurzname.Substring(2) descending
						select leistung).FirstOrDefault();

		// Collapses all groups, then expands the parent and grandparent groups of the first
		// matching service. Returns false when no service matches a module.
		if(ersteLeistung != default)
		{
			gridViewLeistungen.CollapseAllGroups();
			var dataRowHandle = gridViewLeistungen.FindRow(ersteLeistung);
			var parrentHandle = gridViewLeistungen.GetParentRowHandle(dataRowHandle);
			gridViewLeistungen.SetRowExpanded(parrentHandle, true);
			var parentHandle2 = gridViewLeistungen.GetParentRowHandle(parrentHandle);
			gridViewLeistungen.SetRowExpanded(parentHandle2, true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Skipped while Addnew is setting up a new row.
	/// </summary>
	protected override void Requery()
	{
		if(!isNeu)
		{
			base.Requery();
		}
	}
}
