/*
 * Part of the main window class. It covers the menu and toolbar handlers, which check an access
 * right before opening settings, toolbar customization or the about dialog. It also holds the
 * static startup steps for the database. Migrate reads the database version through a migration
 * processor and rejects a database written by a newer program, except for admins, who only get a
 * warning. When items are still pending, Migrate requires a single running instance and shows the
 * migration dialog under a user lock. OpenDB and the ShowDruckenBarItem setter rely on the shared
 * static state in GBDB and gbform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VELVORA.GEObüro.Lizenzen;
using static VELVORA.GEObüro.Parameter;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Win32API;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Extensions;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Outlook = Microsoft.Office.Interop.Outlook;

using VELVORA.Core;
using VELVORA.Core.NLog;

namespace VELVORA.GEObüro.Windows.Forms
{
   /// <summary>
   /// Die Mainform
   /// </summary>
   public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
   {
      #region Ereignisse
      public delegate void KonfigurationsAenderungEvent(Konfiguration[] einstellungen);

      private delegate FormDetail ShowMdiFormCallback(string name, string id);
      #endregion Ereignisse

      #region Methods

      /// <summary>
      /// Two gates apply. The right "GEObüro-Einstellungen" must allow opening, and
      /// CheckAbrechnungsmodule must accept a selection named "einstellungen" with id -1. If the
      /// right is denied, the no-access dialog is shown; if only the module check fails, this
      /// handler shows nothing.
      /// </summary>
      private void barButtonItemGEObüroEinstellungen_ItemClick(System.Object sender,
         DevExpress.XtraBars.ItemClickEventArgs e)
      {
         var einstellungen = getZugriffsRecht("GEObüro-Einstellungen");
         if (einstellungen.Aufrufen.Erlaubt)
         {
            if (CheckAbrechnungsmodule(new SelectEventArgs("einstellungen", -1)))
            {
               ShowEinstellungen();
            }
         }
         else
         {
            userCommunicator.Value.ShowNoAccessToDialog(e);
         }
      }

      /// <summary>
      /// Unlike the settings handler, this one treats a missing right or a missing Aufrufen entry
      /// as denied. The return after Customize stops the no-access dialog from also appearing.
      /// </summary>
      private void barButtonItemAnpassen_ItemClick(object sender, ItemClickEventArgs e)
      {
         var zugriffsrecht = getZugriffsRecht(modulExtender.GetZugriffsrechtName(barButtonItemAnpassen));

         if (zugriffsrecht != null && zugriffsrecht.Aufrufen != null && zugriffsrecht.Aufrufen.Erlaubt)
         {
            LogToTrimbleEventOpen(barButtonItemAnpassen);
            barManager1.Customize();
            return;
         }

         userCommunicator.Value.ShowNoAccessToDialog(e);
      }

      /// <summary>
      /// IsAufrufenErlaubt decides access from the click arguments. The about dialog is modal to
      /// this form and is disposed by the using block when it closes.
      /// </summary>
      private void barButtonItemÜberGEObüro_ItemClick(object sender, ItemClickEventArgs e)
      {
         if (IsAufrufenErlaubt(e))
         {
            LogToTrimbleEventOpen(barButtonItemÜberGEObüro);
            using (var dlg = new AboutForm(GEObüroParameter))
            {
               dlg.ShowDialog(this);
            }
         }
      }

      /// <summary>
      /// Decides whether the bar manager's default toolbar menu entries are visible. They follow
      /// the customize access right, unless the cursor is over a bar edit item that has its own
      /// ContextMenu or ContextMenuStrip; then that menu is shown instead and all default entries
      /// are hidden.
      /// </summary>
      private void barManager1_ShowToolbarsContextMenu(object sender, ShowToolbarsContextMenuEventArgs e)
      {
         bool isKonfigurierbar = (getZugriffsRecht(modulExtender.GetZugriffsrechtName(barButtonItemAnpassen)).Aufrufen.Erlaubt);
         foreach (Bar bar in barManager1.Bars)
         {
            // Only visible bars are hit-tested against the cursor position.
            if (bar.Visible == false) continue;

            var control = bar.GetBarControl();
            BarItemLink link = control.GetLinkByPoint(Cursor.Position);
            if (link != null)
            {
               // BarEditItem mit ContextMenu oder ContextMenuStrip gefunden, dessen Kontextmenü statt des allgemeinen Kontextmenüs des BarManagers anzeigen
               if ((link.Item is BarEditItem) &&
                   (((BarEditItem)link.Item).Edit.ContextMenu != null ||
                   ((BarEditItem)link.Item).Edit.ContextMenuStrip != null))
               {
                  isKonfigurierbar = false;
                  showPopup(link, control);
               }
               // The first bar that has a link under the cursor ends the search, whether or not
               // that link had its own menu.
               break;
            }
         }

         // Applies the one decision to every entry of the default menu, so false hides all of
         // them.
         foreach (BarItemLink link in e.ItemLinks)
         {
            link.Visible = isKonfigurierbar;
         }
      }

      /// <summary>
      /// Sets the tooltip of the hovered link. Edit items show the display text of their current
      /// value; other items show their caption with the "&amp;" mnemonic markers removed, so
      /// "&amp;Datei" becomes "Datei". A null link or a sub-menu item leaves the hint unchanged.
      /// </summary>
      private void barManager1_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
      {
         if (e.Link != null && !(e.Link.Item is BarSubItem))
         {
            if (e.Link.Item is BarEditItem)
            {
               var item = (BarEditItem)e.Link.Item;
               e.Link.Item.Hint = item.Edit.GetDisplayText(item.EditValue);
            }
            else
            {
               e.Link.Item.Hint = e.Link.Item.Caption.Replace("&", "");
            }
         }
      }

      /// <summary>
      /// PerformClick runs the item's click before any menu opens. Each menu kind that exists is
      /// then shown at the cursor, converted to the bar control's client coordinates, so an item
      /// with both kinds shows both in turn.
      /// </summary>
      private void showPopup(BarItemLink link, DevExpress.XtraBars.Controls.CustomBarControl control)
      {
         if (link != null && link.Item is BarEditItem)
         {
            var item = (BarEditItem)(link.Item);
            item.PerformClick();

            if (item.Edit.ContextMenu != null)
            {
               item.Edit.ContextMenu.Show(control,
                  control.PointToClient(Cursor.Position));
            }
            if (item.Edit.ContextMenuStrip != null)
            {
               item.Edit.ContextMenuStrip.Show(control,
                  control.PointToClient(Cursor.Position));
            }
         }
      }

      #endregion Methods

      #region Properties für Fenster
      public static string Version
      {
         get
         {
            return GEObüroParameter.Version;
         }
      }

      public static string Revision
      {
         get
         {
            return GEObüroParameter.Revision;
         }
      }

      /// <summary>
      /// The stored value lives in MenuManager. The setter returns early when the value does not
      /// change; otherwise it pushes the new visibility to every FormDetail child of the main form,
      /// which requires gbform to be set at that point.
      /// </summary>
      public static bool ShowDruckenBarItem
      {
         get
         {
            return MenuManager.ShowDokumentDruckenItem;
         }
         set
         {
            if (MenuManager.ShowDokumentDruckenItem == value) return;

            MenuManager.ShowDokumentDruckenItem = value;

            foreach (Form form in GEObüroMain.gbform.GetAllChildForms(f => f is FormDetail))
            {
               ((FormDetail)form).SetDruckenBarItemVisible(MenuManager.ShowDokumentDruckenItem);
            }
         }
      }

      #endregion Properties für Fenster

      #region Migration

      /// <summary>
      /// Prüft, ob in der Datenbank eine höhere Version als in diesem GEObüro steht.
      /// </summary>
      /// <param name="dbVersionsText">Versionstext aus der Datenbank</param>
      /// <returns>true wenn zu alt oder nicht migriert, dann kann GEObüro nicht mit dieser Datenbank verwendet werden</returns>
      private static bool IsDbVersionNewer(string dbVersionsText)
      {
         var dbVersion = new Version(dbVersionsText);
         var programVersion = GEObüroParameter.ProductVersion;
         return (dbVersion.CompareTo(programVersion) > 0);
      }

      private static IMigrationItemProcessor CreateMigrationItemProcessor()
      {
         return MigratorFactory.CreateMigrationItemProcessor(GBDB.Instance);
      }

      /// <summary>
      /// Migriert die Datenbank auf die aktuelle GEObüro-Version falls notwendig.
      /// </summary>
      public static bool Migrate(bool admin)
      {
         // The version check runs before the pending items are fetched, so a database from a newer
         // program is rejected, or only warned about for admins, before any migration starts.
         IMigrationItemProcessor migrator = CreateMigrationItemProcessor();

         VerifyVersion(admin, migrator.DbVersion);

         KeyValuePair<Guid, string>[] items = migrator.GetProcessItems();

         return Migrate(admin, migrator, items);
      }

      private static bool Migrate(bool admin, IMigrationItemProcessor migrator, KeyValuePair<Guid, string>[] items)
      {
         // No pending items means the database is current, and startup continues without the
         // single-instance check or the dialog.
         if (items.Length == 0)
         {
            return true;
         }

         string message = "Die Datenbank muss migriert werden. In dieser Zeit darf nur eine Instanz von GEObüro gleichzeitig ausgeführt werden.\r\n\r\nBitte beenden Sie alle weiteren GEObüro-Instanzen."; ;
         
         // Uses the licence manager to check for other running instances before anything is
         // migrated, and passes the same message that is used below.
         var verifyOnlyOneGEObüroIsRunning = new VerifyOnlyOneGEObüroIsRunning(GBDB.LizenzManager);
         verifyOnlyOneGEObüroIsRunning.Verify(message);

         try
         {
            // The user lock on GBEinstellungen is held for the whole dialog and is released by the
            // using block even when an exception leaves it.
            using (new UserLock(GBEinstellungen))
            {
               using (var frm = new DatabaseMigrationForm(migrator, admin, items))
               {
                  // The splash form, if there is one, is hidden while the modal dialog runs and is
                  // shown again afterwards. Only Cancel counts as failure; any other dialog result
                  // returns true.
                  splashForm?.Hide();
                  var result = frm.ShowDialog();
                  splashForm?.Show();
                  return result != DialogResult.Cancel;
               }
            }
         }
         catch (IOException ioException)
         {
            // An IOException is wrapped in a new exception whose text is the single-instance
            // message, with the original kept as the inner exception.
            throw new Exception(message, ioException);
         }
      }

      /// <summary>
      /// Vergleicht die Datenbank- und Programmversion.
      /// </summary>
      private static void VerifyVersion(bool admin, string dbVersion)
      {
         if (!String.IsNullOrEmpty(dbVersion))
         {
            //9.8.2.3 2017-07-27 10:08:13
            string dbVersionText = dbVersion.Split(" ".ToCharArray())[0];
            if (IsDbVersionNewer(dbVersionText))
            {
               //Die verwendete Datenbank wurde mit einer neueren GEObüro-Version ({0}) migriert und kann mit dieser GEObüro-Version ({1}) nicht verwendet werden.
               string message = ml.ml_string(4899, "Die verwendete Datenbank wurde mit einer neueren GEObüro-Version ({0}) migriert und kann mit dieser GEObüro-Version ({1}) nicht verwendet werden.");
               message = string.Format(message, dbVersionText, GEObüroParameter.ProductVersion);

               // Admins only see a warning box and startup continues. Any other user gets an
               // exception that carries the localized title and message.
               if (admin)
               {
                  //Versionskonflikt
                  MessageBox.Show(message, ml.ml_string(4900, "Versionskonflikt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
               else
               {
                  //Versionskonflikt!
                  throw new Exception(ml.ml_string(4901, "Versionskonflikt!") + Environment.NewLine + message);
               }
            }
         }
      }
      #endregion Migration

      /// <summary>
      /// Runs only when the licence manager is active. The access limiter checks database logins
      /// and is given a callback that opens the licence view of AboutForm.
      /// </summary>
      public static void VerifyDatenbankAnmeldungen(ILizenzManager lizenzManager, IDbConnector connector)
      {
         if (lizenzManager.IsActive)
         {
            var begrenzer = new VELVORA.GEObüro.Data.OleDb.DatenbankZugriffsBegrenzer(lizenzManager, connector, CoreFactory.CreateUserCommunicatorLazy(), () =>
            {
               AboutForm.ShowLizenz(GBDB.Instance, null, false, false);
            });
            begrenzer.Verify();
         }
      }

      /// <summary>
      /// Passes both arguments to LizenzInit without any further steps.
      /// </summary>
      public static void InitLizenzWithVerification(IEnumerable<string> ModuleOhneLiz, LizenzManager lizenzManager)
      {
         LizenzInit(ModuleOhneLiz, lizenzManager);
      }

      #region Verbindung

      /// <summary>
      /// The EF connection string is set up before the instance check. With no GBDB.Instance the
      /// method returns false without checking logins; otherwise it verifies logins against the
      /// static LizenzManager and returns true.
      /// </summary>
      public static bool OpenDB()
      {
         bool IsOpen()
         {
            return GBDB.Instance != null;
         }
         
         GBDB.InitConnectionStringForEf();

         if (IsOpen())
         {
            VerifyDatenbankAnmeldungen(LizenzManager, GBDB.Instance);
            return true;
         }

         return false;
      }

      /// <summary>
      /// Calls Cleanup on an existing main form. It returns false and keeps that instance only when
      /// its DialogResult is OK; otherwise it clears the static reference and returns true.
      /// </summary>
      public static bool InitCleanup()
      {
         if (GEObüroMain.gbform != null)
         {
            GEObüroMain.gbform.Cleanup();
            if (GEObüroMain.gbform.DialogResult == DialogResult.OK)
               return false;
            else
               GEObüroMain.gbform = null;
         }
         return true;
      }
      #endregion Verbindung

      #region Outlook

      /// <summary>
      /// Wraps a raw window handle so it can be passed where WinForms expects an IWin32Window
      /// owner.
      /// </summary>
      private class OutlookWindow : IWin32Window
      {
         public OutlookWindow(IntPtr hwnd)
         {
            this.Handle = hwnd;
         }
         public IntPtr Handle { get; }
      }

      /// <summary>
      /// Refreshes an open "Druckliste" detail form if one exists, then runs the print controller's
      /// refresh command with a null parameter in every case.
      /// </summary>
      private void AktualisiereDruckliste()
      {
         var formDetail = FindFormDetail("Druckliste", false);
         if (formDetail != null)
         {
            formDetail.ObjektController.OnAktualisieren();
         }
         DruckController.AktualisierenCommand.Execute(null);
      }
      /// <summary>
      /// Restores a minimized main window and brings it to the foreground before the e-mail is
      /// saved to a Vorgang.
      /// </summary>
      private void AktivierenUndEmailSpeichern()
      {
         if (WindowState == FormWindowState.Minimized)
            WindowState = FormWindowState.Normal;
         APIsUser32.SetForegroundWindow(Handle);

         SaveEmailToVorgang();
      }
      #endregion Outlook

      public bool IsUserFloatingDocument { get; private set; }

      #region Typen
      public struct CopyDataStruct
      {
         public int ID;
         public int Length;
         public string Data;
      }
      #endregion Typen
   }
}
