/*
 * Sets up the billing-module control and handles adding or copying an Ansatz (the billing record
 * for an order). InitializeForFirstUsage runs first: it prepares the VAT fields, calls the base
 * setup, then configures the host FormDetail. Once the form signals ReadyForLoading, the controls
 * are disabled, the order filter is applied and the last selected order is restored. Grid context
 * menus, dock-panel reset and sort changes rebuild the calculations through
 * abrechnungsartenListe.AbrechnungsHelper. OnKopieren stores calculations in ansatzKopie, which
 * OnEinfuegen later adds to the list, and Addnew fills a new Ansatz row only when the user may
 * create one and an order is selected.
 */
using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Drawing;
using VELVORA.Core.Data;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Forms.Controls;
using System.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.IO.Compression;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using Autofac;
using VELVORA.Core.Contracts.Data;
using DevExpress.XtraBars.Docking;
using VELVORA.GEObüro.Forms;
using DevExpress.XtraCharts;
using System.Linq.Expressions;
using System.Reflection.Emit;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, Core.Contracts.Settings.ISettingItemGenerator, IAddBerechnung, IKoStatParameter, Contracts.Data.ERechnung.IXRechnungParameter
	{
		#region Initialisierung
		private void InitLeistungsAuswahl()
		{
			// The foreign-key mappings are registered before InitColumns so the generated columns
			// for ArtikelstammId and RechnungsmodulId use the #Artikelstamm and #Rechnungsmodul
			// editors.
			leistungsAuswahlController = new Abrechnungsmodule.Controller.LeistungsAuswahlController(GBDB.Instance);

			autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ForeignKeyColumnNames.Add("ArtikelstammId", "#Artikelstamm");
			autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ForeignKeyColumnNames.Add("RechnungsmodulId", "#Rechnungsmodul");
			autoGridColumnInitializerLeistungsAuswahl.InitColumns();

			// The right-click check runs when the mouse button is released.
			gridControlLeistungsAuswahl.MouseUp += gridControlLeistungsAuswahl_MouseDown;
			gridControlLeistungsAuswahl.ContextMenuStrip = new ContextMenuStrip();
			// leistungsFavoritenInitializer must already exist here, because the menu binds two
			// items to its click handlers.
			leistungsauswahlContextMenu = CreateLeistungsauswahlContextMenu();

			new Abrechnungsmodule.Initializer.LeistungsauswahlSortInitializer(gridViewLeistungen, colRechnungsmodulId);
			// The menu is attached to the repository item registered under #Artikelstamm, which is
			// the key mapped to ArtikelstammId above.
			autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.GetRepositoryItem("#Artikelstamm").ContextMenu = leistungsauswahlContextMenu;
			new VELVORA.GEObüro.Forms.Initializer.DisableCtrlAInGridViewInitializer(gridViewLeistungen);
            new VELVORA.Core.Forms.Initializer.GridFindPanelExpandGroupsInitializer(gridViewLeistungen);
            new VELVORA.Core.Forms.Initializer.GridHideGroupPanelMenuItemInitializer(gridViewLeistungen);
        }

        private ContextMenu CreateLeistungsauswahlContextMenu()
        {
	        var contextMenu = new ContextMenu();
	        contextMenu.MenuItems.AddRange(new[]
	        {
		        new MenuItem(ML.ml.ml_string(2563, "Übernehmen"), itemLeistungÜbernehmen_Click)
	        });
            var openArtikelstamm = new MenuItem(ML.ml.ml_string(46, "Artikelstamm öffnen ..."), itemArtikelstammÖffnen_Click);
            contextMenu.MenuItems.Add(openArtikelstamm);
            contextMenu.MenuItems.Add(new MenuItem("-"));
            contextMenu.MenuItems.Add(new MenuItem("In Favoritenliste übernehmen", leistungsFavoritenInitializer.AddToFavoriten_Click));
            contextMenu.MenuItems.Add(new MenuItem("Neue Favoritenliste erstellen", leistungsFavoritenInitializer.AddToNewFavoriten_Click));
            // The enabled state is checked again each time the menu opens, so "Artikelstamm
            // öffnen" is available only when exactly one row is selected.
            contextMenu.Popup += (sender, e) =>
            {
                openArtikelstamm.Enabled = gridViewLeistungen.GetSelectedRows().Length == 1;
            };

			return contextMenu;
        }

        private void gridControlLeistungsAuswahl_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ShowLeistungZuweisenMenu(gridViewLeistungen.CalcHitInfo(new Point(e.X, e.Y)));
			}
		}

		private void ShowLeistungZuweisenMenu(GridHitInfo hi)
		{
			// The menu opens only over a data row or the empty-row area, not over headers, group
			// rows or the find panel.
			if (hi.HitTest == GridHitTest.EmptyRow || hi.HitTest == GridHitTest.RowCell)
			{
				leistungsauswahlContextMenu.Show(gridControlLeistungsAuswahl, hi.HitPoint);
			}
		}

		private void itemArtikelstammÖffnen_Click(object sender, EventArgs e)
		{
			OpenArtikelstamm();
		}

		private void OpenArtikelstamm()
		{
			int[] selectedRows = gridViewLeistungen.GetSelectedRows();
			// Uses the first selected row; the popup handler enables this item only for a single
			// selection.
			Contracts.Data.ILeistung leistung = (Contracts.Data.ILeistung)gridViewLeistungen.GetRow(selectedRows[0]);

			OpenArtikelstamm(leistung.ArtikelstammId);
		}

		private void OpenArtikelstamm(int id)
		{
			// Passes the article master id to the base control's selection event.
			OnSelected(new VELVORA.Core.Forms.Controls.SelectEventArgs("Artikelstamm", id));
		}

		private void itemLeistungÜbernehmen_Click(object sender, EventArgs e)
		{
			executorLeistung.Execute(null, null);
		}

		private void dockManager1_PopupMenuShowing(object sender, DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs e)
		{
			e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(ML.ml.ml_string(4630, "Dockpanels zurücksetzen"), RearrangeDockpanels));
		}

		private void RearrangeDockpanels(object sender, EventArgs e)
		{
			// Restores the dock layout from the stored dockPanelSettings. This replaces any
			// arrangement the user made in the current session.
			dockPanelSerializationHelper.RestoreLayout(dockManager1, dockPanelSettings);
		}

		private void SetAuswahl(NebenkostenTableHelper helper, string filter = null)
		{
			// Without a filter, the table's DefaultView is used, including any sort or filter
			// already set on it. With a filter, a separate view over the current rows is built.
			var dataView = filter == null
				? helper.DataTable.DefaultView
				: new DataView(helper.DataTable, filter, null, DataViewRowState.CurrentRows);

			// First pass: every unbilled row that holds a NebenkostenBerechnung is deselected and
			// its calculation is reassigned. false.Equals is false for DBNull, so rows with a null
			// "abgerechnet" value are skipped.
			foreach (DataRowView row in dataView)
			{
				if (row.Row["_Berechnung"] is NebenkostenBerechnung)
				{
					if (false.Equals(row.Row["abgerechnet"]))
					{
						row.Row["Auswahl"] = false;
						helper.ZuweisenBerechnung(row.Row);
					}
				}
			}

			// Second pass: every unbilled row that is now deselected is selected and assigned
			// again. For example, an unbilled row with a calculation goes false, then true, and is
			// assigned twice, while a billed row is never touched.
			foreach (DataRowView row in dataView)
			{
				if (false.Equals(row["Auswahl"]) && false.Equals(row["abgerechnet"]))
				{
					row["Auswahl"] = true;
					helper.ZuweisenBerechnung(row.Row);
				}
			}
		}

		private void InitComboBox()
		{
			comboboxAuftrag.LetzteClicked += (_, __) => comboboxAuftrag.Focus();
			comboboxAuftrag.DoubleClick += Auftrag_DoubleClick;
			comboBoxKostenträger.DoubleClick += comboBoxKostenträger_DoubleClick;
		}

        private void InitEvents()
        {
            GEObüroMain.gbform.KonfigurationsAenderung += gbform_KonfigurationsAenderung;
            Saved += GBControl_Saved;

            // The sort-change hook needs the Nebenkosten container's main view as a GridView; the
            // cast throws if the view is of another type.
            var gridView = (GridView) gridControlContainerNebenkosten.GridControl.MainView;
            gridView.EndSorting += GBAbrechnungsmodule_EndSorting;

            Load += GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack;
        }

        /// <summary>
        /// Das Binding basiert aktuell in der Berechnungsart auf die Brutto/Nettopreis.
        /// Der im Ansatz eingestellte Ust-Satz ist Berechnungsartenunabhängig.
        /// Aufgrund dessen ist aktuell Auf jede Berechnung ein "converter" in das "_TaxRate"-"Behangt".
        /// Das macht es eigentlich nur notwendig den Hack vorerst , den wir für die Vorbereitung der ERechnung vorbereiten mussten, vorzunehmen
        /// ... bis wir alle Berechnen so angepasst haben, dass Sie nicht mehr von Brutto/Nettopreis Abhängig sind.
        /// Das TableBinding muss komplett reworked werden, aber das ist nicht mehr im Rahmen der ERechnung-Vorbereitung passier.
        /// </summary>
        private void GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so the setup below runs only on the first Load.
            Load -= GBAbrechnungsmodule_Load_UmsatzsteuerConverterHack;

            var form = FindForm();
            // The hash code of the hosting form is captured once. The converter's delegate then
            // returns true only while the active document form has the same hash code, and false
            // when no document is active.
            var hash = form.GetHashCode();
            GEObüro.ComponentModel.UmsatzsteuerConverter.GBAbrechnungsmoduleAktiv =
                () => Core.Forms.DocumentActivationMonitor.ActiveDocumentForm?.GetHashCode() == hash;
        }

        private void GBAbrechnungsmodule_EndSorting(object sender, EventArgs e)
        {
		    NebenkostenSortChanged();
		}

		private void checkEditSortierung_CheckedChanged(object sender, EventArgs e)
		{
			NebenkostenSortChanged();
		}

		private void NebenkostenSortChanged()
		{
			// The grid's sort information is written into the Ansatz configuration before the
			// rebuild, so the rebuilt calculations use the new order.
			NebenkostenSortInfosToAnsatzkonfiguration();
			Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
		}

		private void InitAbrechnungsartenListe()
		{
			abrechnungsartenListe.AbrechnungsHelper.AfterRebuild += AbrechnungsHelper_AfterRebuild;
			abrechnungsartenListe.AbrechnungsHelper.BeforeRebuild += AbrechnungsHelper_BeforeRebuild;
		}

		private void InitBasislisteDokumente()
		{
			basislisteDokumente.DataGrid.AllowDelete = false;
			basislisteDokumente.DataGrid.AllowNew = false;
			basislisteDokumente.DataGrid.AllowRowMoving = false;
			basislisteDokumente.AddHandCursorColumn("Nummer");
			basislisteDokumente.DataGrid.MouseUp += DataGrid_MouseUp;
		}

		private void InitBegleittextKontextmenü()
		{
			// Both the header and footer designers load text modules from the "Textbau" subfolder
			// of the configured base path.
			string textbausteinPath = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "Textbau");
			htmlDesignerKopf.InitTextbausteineMenuItem(textbausteinPath);
			htmlDesignerFuss.InitTextbausteineMenuItem(textbausteinPath);
		}

		private void InitStylesheet()
		{
			new Abrechnungsmodule.Initializer.CssHtmlControlInitializer(htmlDesignerFuss);
			new Abrechnungsmodule.Initializer.CssHtmlControlInitializer(htmlDesignerKopf);
		}

		private void GBControl_Saved(object sender, EventArgs e)
		{
			// A disposed control only detaches itself. Otherwise the tables are refreshed only
			// when a refresh is pending and the saved sender is a GBAuftrag with the current order
			// id.
			if (IsDisposed)
			{
				Saved -= GBControl_Saved;
			}
			else if (ShouldRefreshDatenTables)
			{
				var control = sender as GBAuftrag;
				if (control != null && control.GetID() == AuftragsID)
				{
					RefreshDatenTables();
					FindForm().Activate();
				}
			}

			// The pending flag is cleared after every save notification, whether or not a refresh
			// happened.
			ShouldRefreshDatenTables = false;
		}

		public override void InitializeForFirstUsage()
		{
			if (DesignMode)
				return;

			// The VAT fields and combo box are set up before the base initialization and InitForm
			// run.
			InitUmsatzsteuer();

			base.InitializeForFirstUsage();
			InitForm();
			FocusAuftrag();
			if (GEObüroMain.GBEinstellungen.IsKoStatWebAktiv())
			{
				// With KoStat web active, closing the form asks whether unsent data should be
				// sent. Closing is never cancelled; sending runs through a programmatic click on
				// the KoStat button.
				FindForm().FormClosing += Validate_KostatDatenSenden;
			}
			abrechnungsartenListe.InitializeForFirstUsage();
		}

		private void Validate_KostatDatenSenden(object sender, FormClosingEventArgs e)
		{
			if (koStatManager.CountDataToSend() > 0 &&
			    userCommunicator.Question("Kostat", "Es sind noch nicht gesendete Kostat-Daten vorhanden.\r\nMöchten Sie diese nun senden?", true))
			{
				simpleButtonKostat.PerformClick();
			}
		}

		private void InitUmsatzsteuer()
		{
			UmsatzsteuerFieldsVisible();
			InitUmsatzsteuerComboBox();
		}

		private void InitUmsatzsteuerComboBox()
		{
			InitComboBoxUmsatzsteuerItems();
			AddComboBoxUmsatzsteuersatzBinding();
			// This handler is subscribed after the one in AddComboBoxUmsatzsteuersatzBinding. It
			// therefore comes later in the invocation list, after UstSatzAuswahl has been updated.
			RebuildAnsatzOnUmsatzsteuerChange();
		}

		private void RebuildAnsatzOnUmsatzsteuerChange()
		{
			imageComboBoxEditUmsatzsteuer.EditValueChanged += (_, __) => RebuildAnsatzOnUmsatzsteuerCheckboxChange();
		}

		private void AddComboBoxUmsatzsteuersatzBinding()
		{
			imageComboBoxEditUmsatzsteuer.EditValueChanged += (_, __) =>
				AnsatzKonfigurationen.UstSatzAuswahl = (Abrechnungsmodule.Base.Enums.UstSatz)imageComboBoxEditUmsatzsteuer.EditValue;
		}

		private void InitComboBoxUmsatzsteuerItems()
		{
			imageComboBoxEditUmsatzsteuer.Properties.Items.AddEnum(typeof(Abrechnungsmodule.Base.Enums.UstSatz));
		}

		private void UmsatzsteuerFieldsVisible()
		{
			// The rate selector is shown when the calculation's old VAT rate is nonzero, or when
			// the configuration already selects the old rate.
			var isAltUmsatzsteuer =
				AbrechnungsartBerechnung.SteuerInfo.UmsatzsteuerAlt != 0 ||
				(AnsatzKonfigurationen != null && AnsatzKonfigurationen.UstSatzAuswahl == Abrechnungsmodule.Base.Enums.UstSatz.alt);

			layoutControlItemUstSatz.Visibility = isAltUmsatzsteuer ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			imageComboBoxEditUmsatzsteuer.Visible = isAltUmsatzsteuer;
		}

        private void InitForm()
        {
            // The host must be a FormDetail; the cast throws for any other form.
            var form = (FormDetail) FindForm();
            form.AutoLoad = false;
            form.OnlineHelpName = "Module";
			form.MenuManager.VisibleÖffnen = false;

			// panelParameter is moved out of this control and docked to fill the form's selection
			// panel.
			Controls.Remove(panelParameter);
			panelParameter.Dock = DockStyle.Fill;
			form.AuswahlPanel.Controls.Add(panelParameter);

			form.AllowLeaveEmpty = true;
			form.FormClosing += mainForm_FormClosing;
			ReadyForLoadingChanged += ReadyForLoading_InitControls;
			// The output menu opens only if the user has call permission for "Vorlagen"; otherwise
			// opening is cancelled.
			contextMenuStripAusgabe.Opening += (sender, e) =>
			{
				var recht = GEObüroMain.getZugriffsRecht("Vorlagen", true);
				e.Cancel = !recht.Aufrufen.Erlaubt;
			};

			// attach editor wrapper control
			var editorWrapperControlAttacher = new VELVORA.GEObüro.Editors.WrapperControlEditorAttacher(form, autoGridColumnInitializerFavorit.AutoGridColumnManager.RepositoryItemAdapter, autoGridColumnInitializerFavorit.AutoGridColumnManager.Executor);
			editorWrapperControlAttacher.AttachEditor(editorWrapperControlFavoritArtikelLabel);
			leistungsFavoritenInitializer.InitBinding(editorWrapperControlFavoritArtikelLabel, dockPanelFavoriten);
        }

		private void ComboboxAuftrag_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetAuftragFilterInAnsatzCombobox();
		}

		private void ReadyForLoading_InitControls(object sender, EventArgs e)
		{
		    // Controls stay disabled until an order and Ansatz are loaded. The last used order is
		    // restored after the filter is applied.
		    EnableControls(false);
			FocusAuftrag();
			SetAuftragsfilter();
			ResetLastSelection();
			SetButtonIcons();
		}

		private void FocusAuftrag()
		{
			comboboxAuftrag.Focus();
		}

		private void SetAuftragsfilter()
		{
			var zugriffsrecht = GEObüroMain.getZugriffsRecht(Name, true);
			if (!zugriffsrecht.Neu.Erlaubt)
			{
				// Users without the "Neu" right see only orders that already have a
				// GBRechnungsdaten row.
				comboboxAuftrag.Filter = "GBAuftrag.ID in (SELECT #Auftrag FROM GBRechnungsdaten)";
			}
		}

		private bool ExistAnsatz(int auftragsID)
		{
			string sql = "SELECT COUNT(#Auftrag) anzahl FROM GBRechnungsdaten WHERE #auftrag=" + auftragsID.ToString();
			var command = GBDB.Instance.CreateCommand(sql);
			// ExecuteScalar returns the COUNT. Any value above zero means the order already has at
			// least one Ansatz.
			int anzahl = Convert.ToInt32(command.ExecuteScalar());

			return anzahl > 0;
		}

		private void ResetLastSelection()
		{
			object value = HistoryItem.GetLastHistoryItem(comboboxAuftrag);

			// Only an int history value is restored; anything else clears the selection to DBNull.
			if (value is int)
			{
				SetAuftragsId((int)value);
			}
			else
			{
				comboboxAuftrag.SelectedValue = DBNull.Value;
			}
		}

		private void SetAuftragsId(int id)
		{
			// Selecting the same id again is ignored, so the filter and Ansatz combo are not
			// rebuilt.
			if (id.Equals(comboboxAuftrag.SelectedValue))
				return;

			var zugriffsrecht = GEObüroMain.getZugriffsRecht(Name, true);
			// Without the "Neu" right, an order with no existing Ansatz cannot be selected, and
			// the selection is cleared instead.
			if (!zugriffsrecht.Neu.Erlaubt && !ExistAnsatz(id))
			{
				// schuß ins blaue (löst eine query auf den db-server aus)
				comboboxAuftrag.SelectedValue = null;
			}
			else
			{
				comboboxAuftrag.SelectedValue = id;
			}

			comboBoxAnsatz.SetFilter();
			TryPrepareAnsatzCombobox();
		}

		private void SetButtonIcons()
		{
			simpleButtonKtReload.Image = VELVORA.Ressource.Icons16.Aktualisieren_16x16;
		}
		#endregion

		#region Neuer Datensatz
		public override bool OnEinfuegen()
		{
			// When a copy is pending, its licensed calculations are added to the current list
			// instead of running the base insert, and true is returned.
			if (ansatzKopie != null)
			{
				var berechnungen = ansatzKopie.Berechnungen.Where(IsLizensiert);
				abrechnungsartenListe.AddAbrechnungsartBerechnungen(berechnungen.ToArray());
				return true;
			}

			return base.OnEinfuegen();
		}

		private bool IsLizensiert(AbrechnungsartBerechnung berechnung)
		{
			// A calculation counts only if its module exists, the module is licensed, and the
			// calculation's GUID is not in the module's unlicensed list.
			return berechnung.Abrechnungsmodul != null &&
			       berechnung.Abrechnungsmodul.IsLizenziert &&
			       !berechnung.Abrechnungsmodul.UnlicensedGuids.Contains(berechnung.GUID.ToString());
		}

		public override bool OnKopieren()
        {
            ansatzKopie = new AnsatzKopie();
            var list = new List<AbrechnungsartBerechnung>();

            var selectedBerechnungen = abrechnungsartenListe.SelectedBerechnungen;
            // With nothing selected, all current and standard calculations are taken; otherwise
            // only the selection.
            if (selectedBerechnungen.Length == 0)
            {
                list.AddRange(abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen);
                list.AddRange(abrechnungsartenListe.AbrechnungsHelper.StandardBerechnungen);
            }
            else
            {
                list.AddRange(selectedBerechnungen);
            }
            
            // One fixed GUID and every SummenBerechnung are dropped, and Distinct removes entries
            // present in both lists. For example, 3 current plus 2 standard entries, one of them a
            // SummenBerechnung, yield 4 calculations.
            list = list
                .Where(berechnung => berechnung.GUID.ToString() != "c8d24009-febd-4f6a-bcc3-66fe7b0fa671" && !(berechnung is SummenBerechnung))
                .Distinct()
                .ToList();

            ansatzKopie.Berechnungen = list;
            // The XML configuration and Ansatz name are kept with the calculations.
            ansatzKopie.XMLKonfiguration = XMLKonfiguration;
            ansatzKopie.Name = AnsatzKonfigurationen.Ansatzname;
            return base.OnKopieren();
        }

        protected override void Addnew()
        {
            // isNeu stays true while the new Ansatz is set up and is reset through BeginInvoke
            // once the current message has been handled.
            isNeu = true;
            var zugriffsrecht = GEObüroMain.getZugriffsRecht(Name, true);
            // A new Ansatz is created only with the "Neu" right and while no data update is
            // running; an order must be selected first.
            if (zugriffsrecht.Neu.Erlaubt && !dataUpdate)
            {
                if (IsKeinAuftragAusgewählt())
                {
                    ErrorMessage(ML.ml.ml_string(1856, "Wählen Sie bitte zuerst einen Auftrag."));
                }
                else
                {
                    // Focus moves to the Ansatz combo deferred through BeginInvoke, after
                    // base.Addnew has created the row.
                    FocusAnsatzCombobox(true);
                    base.Addnew();
                    if (IsBenutzereingabe())
                    {
                        ((DataRowView) _bm.Current)["#Auftrag"] = comboboxAuftrag.SelectedValue;
                    }
                    // The steps below run in sequence on the new row: apply user defaults, then
                    // fill in numbering, output and billing data, then recalculate fees, refresh
                    // the display, set focus and clear the HTML designers.
                    SetBenutzereinstellungenForAnsatz();
                    NextAnsatzNummer();
                    SelectDefaultAusgabe();
                    InitRechnungsdaten();
                    ÜbernahmeUnterlagenGebührenNeuBerechnen();
                    RefreshEigenschaftenAnzeige();
                    AnsatzkonfigurationCollapseGroups();
                    FocusAbrechnungstable();
                    ClearHtmlDesignerWorkaround();
                    GaebImport(true);
                    SetAnsatzDuplizierenButtonEnabled();
                }
            }

            BeginInvoke(new Action(() => isNeu = false));

            if (_bm != null)
            {
                // Removing the handler before adding it keeps exactly one subscription when Addnew
                // runs repeatedly.
                _bm.CurrentChanged -= _bm_CurrentChanged;
                _bm.CurrentChanged += _bm_CurrentChanged;
            }
        }
		private void SetAnsatzDuplizierenButtonEnabled()
        {
            var zugriffsrecht = GEObüroMain.getZugriffsRecht(Name, true);
            // Duplicating requires an existing Ansatz together with both the "Neu" and "Speichern"
            // rights.
            simpleButtonAnsatzDuplizieren.Enabled = !IsNeuerAnsatz() && zugriffsrecht.Neu.Erlaubt && zugriffsrecht.Speichern.Erlaubt;
        }

        private void _bm_CurrentChanged(object sender, EventArgs e)
		{
		}

		private void ÜbernahmeUnterlagenGebührenNeuBerechnen()
		{
			// A rebuild is needed only when automatic transfer fees or automatic documents are set
			// to something other than "Nein".
			if (AnsatzKonfigurationen.NebenkostenAutoÜbernahmegebühr != AnsatzKonfigurationen.AutoAuswahl.Nein
				|| AnsatzKonfigurationen.NebenkostenAutoUnterlagen != AnsatzKonfigurationen.AutoAuswahl.Nein)
			{
				abrechnungsartenListe.AbrechnungsHelper.Rebuild();
			}
		}

		private bool IsKeinAuftragAusgewählt()
		{
			// Both null and -1 count as "no order selected".
			return comboboxAuftrag.SelectedValue == null || comboboxAuftrag.SelectedValue.Equals(-1);
		}

		private void FocusAnsatzCombobox(bool invoke = false)
		{
			if (comboBoxAnsatz.Focused)
				return;

			// With invoke, focusing is posted through BeginInvoke so it happens after the current
			// message is processed.
			if (invoke)
			{
				BeginInvoke(new Action(() => comboBoxAnsatz.Focus()));
				return;
			}

			comboBoxAnsatz.Focus();
		}

		private void FocusAbrechnungstable()
		{
			try
			{
				// IsLeaveFiredByUser is false only while focus moves programmatically. The finally
				// block restores true even if Focus throws.
				IsLeaveFiredByUser = false;
				abrechnungsartenListe.Focus();
			}
			finally
			{
				IsLeaveFiredByUser = true;
			}
		}

		private void SetBenutzereinstellungenForAnsatz()
		{
            // The VAT checkbox takes its stored default only when one is set.
            if (checkBoxUst.DefaultValue != null)
            {
                checkBoxUst.Checked = checkBoxUst.DefaultValue;
            }

			// Clearing XMLKonfiguration makes the new Ansatz start without the previous
			// configuration.
			XMLKonfiguration = null;
		}

		private void ClearHtmlDesignerWorkaround()
		{
			// Both HTML designers start with an empty body for the new Ansatz.
			htmlDesignerKopf.BodyHtml = "";
			htmlDesignerFuss.BodyHtml = "";
		}
		#endregion
	}
}
