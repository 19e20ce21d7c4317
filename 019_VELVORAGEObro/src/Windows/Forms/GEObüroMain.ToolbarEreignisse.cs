#define SCHEDULER
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Forms.DataExtensions;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für GEObüroMain.
	/// </summary>
	public partial class GEObüroMain : GEObüroIconForm, VELVORA.Core.Contracts.IExecutor, VELVORA.GEObüro.IO.IExecutable, Contracts.Data.IFirmaSelection, Contracts.IApplicationUIController, Contracts.ISettingsUI
	{
		public DevExpress.XtraBars.BarItem[] GetBearbeitenBarItems()
		{
			return new[]
			{
				this.barButtonItemNeu,
				this.barButtonItemLöschen,
				this.barButtonItemSpeichern,
				this.barButtonItemAktualisieren,
				this.barButtonItemVerschmelzen,
				this.barButtonItemAusschneiden,
				this.barButtonItemKopieren,
				this.barButtonItemEinfügen,
				this.barButtonItemDokumentvorschau,
				this.barButtonItemDokumentErzeugen
			};
		}

		private void disableBearbeitenMenu()
		{
			GBZugriffsrecht keinRecht = new GBZugriffsrecht(null);
			foreach (BarItem item in GetBearbeitenBarItems())
			{
				if (GBZugriffsrecht.getRechteObjekt(gbform.modulExtender.GetZugriffsrechtName(item), keinRecht) != null)
				{
					item.Enabled = false;
				}
			}
		}

		private void barButtonItemEinfügen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.LogClickToTrimble(e);
            RaiseEinfügen();
        }

        private void LogClickToTrimble(DevExpress.XtraBars.ItemClickEventArgs e)
		{
			string name = this.ActiveMdiForm?.Text;
			this.Logger.LogAction("Menu",
				p =>
				{
					p.Name   = name;
					p.Method = e?.Item?.Caption;
				});
		}

		public static void RaiseEinfügen()
		{
			SendKeys.SendWait("^v");
		}

		private void barButtonItemKopieren_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.LogClickToTrimble(e);
			RaiseKopieren();
		}

		public static void RaiseKopieren()
		{
			SendKeys.SendWait("^c");
		}

		private void barButtonItemAusschneiden_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.LogClickToTrimble(e);
			RaiseAusschneiden();
		}

		public static void RaiseAusschneiden()
		{
			SendKeys.SendWait("^x");
		}


		#region Hilfe

		private void barButtonItemSuportinfo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemSuportinfo);
			System.Diagnostics.Process.Start("http://www.support-vendor.example/index.php/support");
		}


		private void barButtonItemInhalt_HilfeClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemHilfe);
			HelpViewer.ShowHelp();
		}

		private void BarButtonItemAnleitung_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemAnleitung);
			HelpViewer.ShowHelpPage("Anhang/dokumentationen.htm");
		}

		#endregion

		private void barButtonItemExportAbrechnungsmodule_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.IsAufrufenErlaubt(e))
			{
				LogToTrimbleEventOpen(this.barButtonItemExportAbrechnungsmodule);
				new AbrechnungsmodulManager(this.userCommunicator).Export(this);
			}
		}

		#region Daten

		private void barButtonItemDBExport_ItemClick(object sender, ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemDBExport);
			GBdbExport.DoIt(fromModule: false);
		}

		private void EnableFensterOptionen()
		{
			this.barButtonItemAlleFensterSchließen.Enabled = this.ActiveMdiForm != null;
		}

		private void barSubItemReports_GetItemData(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// entfernt die Menüpunkte im Sachtypmenü, die als "Tag" einen Sachtyp haben,
		/// der ausgeblndet wird.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="removeType"></param>
		private void removeMenuItems(BarSubItem item, Type removeType)
		{
			for (int i = 0; i < item.ItemLinks.Count; i++)
			{
				BarItemLink link = item.ItemLinks[i];
				BarItem     bi   = link.Item;
				if (bi.Tag != null && bi.Tag.GetType() == removeType)
				{
					item.ItemLinks.Remove(link);
					i--;
				}
				else if (bi is BarSubItem )
				{
					removeMenuItems((BarSubItem)bi, removeType);
				}
			}
		}

		private void addRTFMenuItem(BarSubItem item, string pfad)
		{
			Components.RTFItemFactory factory = new Components.RTFItemFactory();
			addRTFMenuItem(item, pfad, factory, true);
		}

		private void addRTFMenuItem(BarSubItem item, string pfad, Components.RTFItemFactory factory, bool first)
		{
			// Directories durchlaufen
			foreach (string dir in Directory.GetDirectories(pfad))
			{
				BarItem        bi      = factory.CreateItem(dir);

				if (bi != null && bi.Caption != "include" && bi is BarSubItem)
				{
					addRTFMenuItem((BarSubItem)bi, dir, factory, false);
					if (((BarSubItem)bi).ItemLinks.Count > 0)
					{
						item.ItemLinks.Add(bi);
					}
				}
			}

			// Rtf-Dateien durchlaufen
			foreach (string file in Directory.GetFiles(pfad, "*.rtf"))
			{
				if (!file.Substring(file.LastIndexOf("\\") + 1).Replace(".rtf", "").StartsWith("~"))
				{
					BarItem bi = factory.CreateItem(file);

					// Trennstrich ?
					item.ItemLinks.Add(bi, first);
					first = false;
				}
			}
		}

		private void barButtonItemGemarkungen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.IsAufrufenErlaubt(e))
			{
				LogToTrimbleEventOpen(this.barButtonItemGemarkungen);
				GemarkungsManager manager = new GemarkungsManager();
				manager.Import();
			}
		}

		private void barButtonItemLänderdaten_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.IsAufrufenErlaubt(e))
			{
				LogToTrimbleEventOpen(this.barButtonItemLänderdaten);
				GBConvert.ImportLänder();
			}
		}

		private void barButtonItemImportBlz_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.IsAufrufenErlaubt(e))
			{
				LogToTrimbleEventOpen(this.barButtonItemImportBlz);
				BlzManager manager = new BlzManager();
				manager.Import();
			}
		}

		private void barButtonItemImportAbrechnungsmodul_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (IsAufrufenErlaubt(e))
			{
				if (!this.ExistForm("Abrechnungsmodule") && !this.ExistForm("Artikelstamm"))
				{
					LogToTrimbleEventOpen(this.barButtonItemImportAbrechnungsmodul);
					AbrechnungsmodulImportForm importForm = new AbrechnungsmodulImportForm();
					AbrechnungsmodulManager    manager    = new AbrechnungsmodulManager(this.userCommunicator);
					importForm.Init(manager, this.userCommunicator);
					importForm.ShowDialog();
				}
				else
				{
					this.userCommunicator.Value.Info("Rechnungsmodule/LV-Import", ml.ml_string(4890, "Bitte schließen Sie zuerst die Fenster \"Abrechnungsmodule\" und \"Artikelstamm\".\nWählen Sie anschließend erneut den Import um eine Datei auszuwählen."));
				}
			}
		}

		private bool IsAufrufenErlaubt(DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GBZugriffsrecht newZR = this.getZugriffsRecht(this.modulExtender.GetZugriffsrechtName(e.Item));

			bool erlaubt = true;
			if (newZR == null || newZR.Aufrufen == null || !newZR.Aufrufen.Erlaubt)
			{
				MessageBox.Show(ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"), e.Item.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				erlaubt = false;
			}

			return erlaubt;
		}

		private void barButtonItemGemarkungenExport_ItemClick(object sender, ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemGemarkungsExport);
			GemarkungsManager manager = new GemarkungsManager();
			manager.Export();
		}

		#endregion

		#region Bearbeiten

		private void barButtonItemDatenpflege_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemDatenpflege);
			GBDatenpflege.DoIt(fromModule: false);
		}

		#endregion

		#region Ansicht

		private void barButtonItemBenutzer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GBZugriffsrecht newZR = this.getZugriffsRecht("Benutzer abmelden");

			if (newZR != null && newZR.Aufrufen != null && newZR.Aufrufen.Erlaubt)
			{
				this.Close(false);
				this.DialogResult = DialogResult.None;
			}
			else
				MessageBox.Show(ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"), ml.ml_string(2630, "Benutzer abmelden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void barButtonItemPasswortÄndern_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			FormPassword passwordForm = new FormPassword(this.userCommunicator);

			this.LogToTrimbleEventOpen(this.barButtonItemPasswortÄndern);

			passwordForm.ShowDialog(this.gbform);
		}

		private void barButtonItemVorlagen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GBZugriffsrecht newZR = this.getZugriffsRecht("Vorlagen");
			if (!newZR.Aufrufen.Erlaubt)
			{
				newZR.ShowNoAccessMessage();
				return;
			}

			LogToTrimbleEventOpen(this.barButtonItemVorlagen);

			string pfad = GBEinstellungen.Vorlagenpfad.Split(";".ToCharArray())[0];

			try
			{
				Process.Start(pfad);
			}
			catch (Exception ex)
			{
				MessageBox.Show(pfad + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void barButtonItemVorwärts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogClickToTrimble(e);
			SendKeys.SendWait("+^{TAB}");
		}
		private void barButtonItemZurück_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LogClickToTrimble(e);
			SendKeys.SendWait("^{TAB}");
		}

		#endregion
		
		/// <summary>
		/// Free managed and unused resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ErrorByExceptionView.ParentForm = null;
				FehlerAnzeigeViewController.ParentForm = null;
				this.tapiManager.ShutDown();
				VELVORA.GEObüro.Abrechnungsmodule.Base.Abrechnungsmodul.Reset();
				UnSubscribeToNoLizenzValid();
				lizenzManager.LizenzChanged  -= this.OnLizenzChanged;

#if SCHEDULER
				terminFensterManager.KalenderSaved -= terminFensterManager_KalenderSaved;
				terminFensterManager.Dispose();
#endif

				Dokumente.DokumentenManagement.Instance = null;
				ToolTipManager.Instance         = null;

				if (skinMenuManager != null)
					skinMenuManager.Dispose();
				skinMenuManager = null;
				IoC = null;

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void barButtonItemAlleFensterSchließen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			foreach (Form form in this.MdiChildren)
				form.Close();
		}

		/// <summary>
		/// Anpassung des Ein/Aus-Status der Untermenüpundkte anhand des IngModus.
		/// </summary>
		private void setIngMenuVisibility()
		{
			BarItemVisibility visibility = BarItemVisibility.Always;
			if (GBEinstellungen.IngModus)
			{
				visibility = BarItemVisibility.Never;
			}
			this.barButtonItemGemarkung.Visibility = visibility;
			this.barButtonItemGemarkungsstatistik.Visibility = visibility;
			this.barButtonItemGrenztermine.Visibility = visibility;
		}

		/// <summary>
		/// Öffnet den Suchen-Dialog.
		/// </summary>
		/// <param name="suche"></param>
		public void OpenSuche(string suche = null, object[] defaultValues = null)
		{
			if (suche?.Length == 0)
				suche = null;

			if (suche == null && this.ActiveMdiForm != null && this.IsStarted)
				suche = FormName.IdentName(this.ActiveMdiForm.Name);


			bool          suchobjektGefunden = false;
			FormDetail suchDialog         = FindSucheForm();

			if (suchDialog == null)
				suchDialog = CreateSucheForm();

			if (suchDialog != null)
			{
				LogToTrimbleEventOpen(suchDialog);

				if (suche != null)
				{
					// schnellkommando recherchieren
					foreach (GEObüroEinstellungen.SuchObjekt item in GBEinstellungen.Suchobjekte)
					{
						if (item.Name.IndexOf(suche) != -1)
						{
							suchobjektGefunden = true;
							OpenSuche(suchDialog, item, defaultValues);
							break;
						}
					}
				}

				if (!suchobjektGefunden)
				{
					OpenDefaultSuche(suchDialog);
					if (!IsDefaultSuche(suche) && ExistsSuchObjekt(suche))
						this.userCommunicator.Value.Error("Suche öffnen",
							$"Die Suche für '{suche}' konnte nicht geöffnet werden.\r\n" +
							$"Bitte aktivieren/erlauben Sie die Suche nach '{suche}' in den GEObüro-Einstellungen.");
				}

				((GBSuche)suchDialog.ObjektController)?.SetFocusToDefaultControl();
			}
		}

		private bool ExistsSuchObjekt(string suche)
        {
			List<GEObüroEinstellungen.SuchObjekt> items = SuchObjekte.GetAllSuchObjekte();
			string tabellenSuche = SuchObjekte.CreateTabellenSuchName(suche);
			return items.Any(o => o.Name == suche || o.Name == tabellenSuche);
        }

		private bool IsDefaultSuche(string suche)
        {
			return suche == null;
        }

		private FormDetail FindSucheForm()
		{
			return this.FindFormDetail("Suche", false);
		}

		private FormDetail CreateSucheForm()
		{
			FormDetail suchDialog = FormDetail.CreateFormDetail("Suche", null);

			if (suchDialog == null)
			{
				return null;
			}

			BarItem item = this.barButtonItemSuche;
			if (item != null)
				SetFormIcon(suchDialog, item);

			this.RefreshTabbedIcon(suchDialog);

			return suchDialog;
		}

		private void OpenSuche(FormDetail f, GEObüroEinstellungen.SuchObjekt suchobjekteItem, object[] defaultValues = null)
		{
			int wert = suchobjekteItem.Wert;
			OpenSuche(f, wert, defaultValues);
		}

		private void OpenSuche(FormDetail f, int id, object[] defaultValues = null)
		{
			SuchSelectEventArgs args = new SuchSelectEventArgs(id, defaultValues);
			f.ObjektController.SetSelect(args);
			f.BringToFront();
		}


		private void OpenDefaultSuche(FormDetail f)
		{
			OpenSuche(f, -1);
		}

		private void barButtonItemLastOrNextElement_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.OnNavigation(e.Item);
		}

		public void OnNavigation(DevExpress.XtraBars.BarItem item)
		{
			/*
			 * Es soll weiter gesprungen werden.
			 * Es muss festgestellt werden, in welchem Modus
			 * */

			bool erstes = item != this.barButtonItemVorwärts;

			FormDetail f = this.ActiveMdiForm as FormDetail;
			if (f != null && f.ObjektControl != null)
			{
				f.ObjektController.OnVorigerNächster(erstes);
			}
		}


		private void barButtonItemSofortDruckenModus_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			DruckController.SofortDruckAktiv = this.barButtonItemSofortDruckenModus.Checked;
			if (DruckController.SofortDruckAktiv)
				DruckController.ProcessDruckJobs();
		}


		public bool CanOpenMultiFormsBy(string className)
		{
			return className == "Auftrag" || className == "Adresse" || className == "Tagebuch";
			
		}

		public void barButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
			BarItem item = e.Item;
			OpenFormForItem(item);
		}

		private void OpenFormForItem(BarItem item)
		{
			Components.BarItemLizenzControllerExtender.BarLizenzItem modul     = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(item);
			string                                                   className = FormDetail.GetClassName(modul.ZugriffsrechtName);

			if (CanOpenMultiFormsBy(className) && ExistForm(className) && (IsActiveForm(className) || openWindowsFromSettings) )
			{
				FormDetail f = OpenItem(item);
				if (f != null)
				{
					LogToTrimbleEventOpen(f);

					if (StartModus != Contracts.StartModi.Tagesablauf)
						f.WindowState = FormWindowState.Maximized;
					this.Refresh();
				}
				return;
			}
			ShowMdiForm(
				className,
				GetIdFrom(modul),
				item,
				() =>
				{
					return OpenItem(item);
				});
		}

		private string GetIdFrom(Components.BarItemLizenzControllerExtender.BarLizenzItem modul)
		{
			string id = modul.DefaultID ?? MenuClickDefaultID;
			MenuClickDefaultID = null;
			return id;
		}

		private FormDetail OpenItem(DevExpress.XtraBars.BarItem item)
		{
			Components.BarItemLizenzControllerExtender.BarLizenzItem modul = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(item);

			FormDetail f = null;

			if (modul.ZugriffsrechtName != null)
			{
				string name       = modul.ZugriffsrechtName;
				string navigator  = modul.NavigatorName;
				string id         = GetIdFrom(modul);
				bool   modalForm  = modul.Modal;

				f = FormDetail.CreateFormDetail(item.Caption, id, navigator, name, item.ImageIndex, modalForm);
			}

			if (f != null)
			{
				SetFormIcon(f, item);
				RefreshTabbedIcon(f);
			}
			return f;
		}

		private void barButtonItemDBImport_ItemClick(object sender, ItemClickEventArgs e)
		{
			LogToTrimbleEventOpen(this.barButtonItemDBImport);
			GBdbImport.DoIt();
		}
		private void barButtonItemBeenden_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.Close(false);
		}

		private void barButtonItemSuche_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item == this.barButtonItemSuche && this.ExistForm("Suche"))
			{
				var f = FindFormDetail("Suche", false);
				LogToTrimbleEventOpen(f);
				f.BringToFront();
			} else
				OpenSuche(e.Item.Name.Substring("barButtonItemSuche".Length));
		}

		private void barButtonItemBearbeiten_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.LogClickToTrimble(e);
			OnBearbeitenItemClick(e);
		}

		/// <summary>
		/// Die Bearbeitung des Aktuellen Formulars beginnen.
		/// </summary>
		/// <param name="e"></param>
		public void OnBearbeitenItemClick(DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Für den späteren Gebrauch die Funktion als Aufruf des ObjektControl verwenden.
			string funktion = e.Item.Name.Substring("barButtonItem".Length);
			switch (funktion)
			{
				case "Dokumentvorschau":
					funktion = "Ansicht";
					break;
				case "DokumentErzeugen":
					funktion = "Drucken";
					break;
			}

			if (this.ActiveMdiForm is FormDetail fd)
				if (fd.ObjektControl != null)
				{
					if (funktion != "Neu" && fd.AuswahlCombo != null && fd.AuswahlCombo.Text.Length == 0 // Wenn neuer Datensatz, kann auch "") übergeben werden
						&& !(fd.ObjektControl is GBAktenbegleitblatt)) // Ausnahme für Neues Aktenbegleitblatt
					{
						Win32.Beep();
						return;
					}


					if (funktion == "Löschen" && !fd.ObjektController.IsDeletable()) //wenn verlinkt,  weiterleiten auf "Verwenden Sie die Taste [Entf] zum Entfernen des ausgewählten Eintrags."
					{
						SendKeys.SendWait("{DEL}");
						return;
					}

					this.ExecuteOnMethod(fd, funktion);
					return;
				}

            if (this.ActiveMdiForm is FormDetail gbForm)
            { 
				gbForm.LoadData();
			}
		}


		public Form ActiveMdiForm => xtraTabbedMdiManager1.ActiveFloatForm ?? this.ActiveMdiChild;


		private void ExecuteOnMethod(FormDetail f, string funktion)
		{
			MethodInfo m = f.ObjektController.GetType().GetMethod("On" + funktion);
			if (m != null)
			{
				if (!f.ObjektControl.ContainsFocus && f.ID != null)
				{
					f.ObjektControl.Focus();
				}
				else if (funktion != "Speichern") // Validate beim Speichern macht problem, da hier auch er Valideate stattfindet.
				{
					if (!f.ObjektControl.Validate())
						return;
				}

				bool isAktualisieren = funktion == "Aktualisieren";

				try
				{
					if (isAktualisieren)
					{
						VELVORA.Core.Data.DataLoadTimestamp.ActivateForceReload();
					}

					m.Invoke(f.ObjektController, new object[] { });
				}
				catch (OperationCanceledException)
				{
				}
				catch (Exception ex)
				{
					string message  = string.Empty;
					bool   isAndUse = ex is ApplicationException;
					while (ex.InnerException != null)
					{
						message = message + ex.Message + Environment.NewLine;
						ex      = ex.InnerException;
						if (ex is System.OperationCanceledException)
						{
							return;
						}
						isAndUse = isAndUse || ex is ApplicationException;
					}

					message += ex.Message;

					if (!isAndUse)
						message = message + "\n" + ex.StackTrace;

					ShowMessage(funktion, f, message, ex);
				}
				finally
				{
					if (isAktualisieren)
					{
						VELVORA.Core.Data.DataLoadTimestamp.DeactivateForceReload();
					}
				}
			}
			else
			{
				CoreFactory.CreateUserCommunicator(f).Error(f.Name, string.Format(ml.ml_string(2631, "Funktion {0} ist nicht implementiert"), funktion));
			}
		}

		private void ShowMessage(string funktion, FormDetail f, string message, Exception exception)
		{
			string     objektTitel = this.GetObjektTitel(funktion, f);

			CoreFactory.CreateUserCommunicator(f).Error(objektTitel, message, exception);
		}

		private string GetObjektTitel(string funktion, FormDetail f)
		{
			return f.ObjektControl.Name.Replace("Objekt", "") + " - " + funktion;
		}

		private void doSelect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Components.BarItemLizenzControllerExtender.BarLizenzItem modul = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(e.Item);

            ShowMdiForm(modul.ZugriffsrechtName, null, e.Item);
		}

		#region Aktionen, 	3. Kategorie

		private void barButtonItemOutlookSync_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GBZugriffsrecht newZR = this.getZugriffsRecht(this.modulExtender.GetZugriffsrechtName(this.barButtonItemOutlookSync));

			if (newZR != null && newZR.Aufrufen != null && newZR.Aufrufen.Erlaubt)
			{
                using (Form f = new OutlookSyncForm())
                {
                    LogToTrimbleEventOpen(this.barButtonItemOutlookSync);
                    f.Owner = this.gbform;
                    f.ShowDialog();
                }
            }
			else
				MessageBox.Show(ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"), barButtonItemOutlookSync.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion

		#region Weiteres, 	4. Kategorie

		private void barButtonItemGEObüroEinstellungen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.getZugriffsRecht("GEObüro-Einstellungen").Aufrufen.Erlaubt)
			{
				if (CheckAbrechnungsmodule(new SelectEventArgs("einstellungen", -1)))
					ShowEinstellungen();
			}
			else
				MessageBox.Show(ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"), ml.ml_string(1248, "GEObüro-Einstellungen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void barButtonItemAnpassen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GBZugriffsrecht newZR = this.getZugriffsRecht(this.modulExtender.GetZugriffsrechtName(this.barButtonItemAnpassen));

			if (newZR != null && newZR.Aufrufen != null && newZR.Aufrufen.Erlaubt)
			{
				this.LogToTrimbleEventOpen(this.barButtonItemAnpassen);
				this.barManager1.Customize();
			}
			else
				MessageBox.Show(ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"), this.barButtonItemAnpassen.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}


		private void barButtonItemÜberGEObüro_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.IsAufrufenErlaubt(e))
			{
				LogToTrimbleEventOpen(this.barButtonItemÜberGEObüro);
				using (AboutForm ab = new AboutForm(GBForm.GEObüroParameter))
				{
					ab.ShowDialog(this);
				}
			}
		}
		#endregion

	}
}
