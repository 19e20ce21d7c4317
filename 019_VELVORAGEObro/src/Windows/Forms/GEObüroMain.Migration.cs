/*
 * The toolbar code swaps the standard toolbar context menu for an edit item's own menu and sets
 * link hints. Migrate compares the database's stored version with the application version, then
 * shows the migration dialog when the migrator's count is nonzero. OpenDB sets up the EF
 * connection string and checks database logins under an active license only when a database
 * instance exists. InitCleanup drops the previous form unless that form closed with OK.
 * GEObüroIconForm registers image strips in both constructors.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;

#endregion

namespace VELVORA.GEObüro.Windows.Forms;

public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
{
    private void barManager1_ShowToolbarsContextMenu(object sender, ShowToolbarsContextMenuEventArgs e)
    {
        // Starts as the user's right to open the customize button; at the end it sets the
        // visibility of every link in the toolbar context menu.
        var custConfArgs = getZugriffsRecht(modulExtender.GetZugriffsrechtName(barButtonItemAnpassen), true).Aufrufen.Erlaubt;
        foreach (Bar bar in barManager1.Bars)
        {
            if (bar.Visible)
            {
                var barControl = bar.GetBarControl();
                // Only visible bars are searched for a link under the mouse pointer.
                var barItemLink = barControl.GetLinkByPoint(Cursor.Position);
                if (barItemLink != null)
                {
                    if (barItemLink.Item is BarEditItem)
                    {
                        var barEditItem = (BarEditItem)barItemLink.Item;
                        // An edit item with no menu of its own leaves the decision to the access
                        // right alone.
                        if (barEditItem.Edit.ContextMenu == null && barEditItem.Edit.ContextMenuStrip == null)
                        {
                            break;
                        }
                        // When the edit item has its own menu, that menu is shown and all standard
                        // menu links are hidden.
                        custConfArgs = false;
                        showPopup(barItemLink, barControl);
                    }
                    // The first link found under the pointer ends the search, so later bars are
                    // not checked.
                    break;
                }
            }
        }
        foreach (BarItemLink link in e.ItemLinks)
        {
            link.Visible = custConfArgs;
        }
    }

    private void barManager1_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
    {
        // Submenu items keep their existing hint.
        if (e.Link != null && !(e.Link.Item is BarSubItem))
        {
            if (e.Link.Item is BarEditItem)
            {
                var edit = (BarEditItem)e.Link.Item;
                // An edit item's hint is the editor's display text for its current value.
                e.Link.Item.Hint = edit.Edit.GetDisplayText(edit.EditValue);
            }
            else
            {
                // Removes mnemonic ampersands, so a caption "&Datei" gives the hint "Datei".
                e.Link.Item.Hint = e.Link.Item.Caption.Replace("&", "");
            }
        }
    }

    private void showPopup(BarItemLink link, CustomBarControl control)
    {
        if (link != null && link.Item is BarEditItem)
        {
            var edit = (BarEditItem)link.Item;
            // The item is clicked first, and if both a ContextMenu and a ContextMenuStrip exist,
            // both are shown.
            link.Item.PerformClick();
            if (edit.Edit.ContextMenu != null)
            {
                // The screen position of the pointer is converted into bar-control coordinates.
                edit.Edit.ContextMenu.Show(control, control.PointToClient(Cursor.Position));
            }
            if (edit.Edit.ContextMenuStrip != null)
            {
                edit.Edit.ContextMenuStrip.Show(control, control.PointToClient(Cursor.Position));
            }
        }
    }

    #region Model - Prinzip

    #region Eigenschaften

    public static string Version => GBForm.GEObüroParameter.Version;

    public static string Revision => GBForm.GEObüroParameter.Revision;

    public static Version AssemblyProductVersion => GBForm.GEObüroParameter.ProductVersion;

    #endregion Eigenschaften

    #region Methoden

    #region Hilfs-Methoden

    private static bool IsDbVersionNewer(string dbVersionsText)
    {
        // The Version constructor throws if the text is not a valid version. For example, "5.2.0"
        // against a product version of 5.1.0 gives true.
        var dbVersion = new Version(dbVersionsText);
        var appVersion = AssemblyProductVersion;
        return dbVersion.CompareTo(appVersion) > 0;
    }

    #endregion

    /// <summary>
    /// Returns false only when the migration dialog is cancelled. The admin flag decides whether a
    /// version conflict is shown as a warning or thrown.
    /// </summary>
    public static bool Migrate(bool admin)
    {
        var mf = new MigratorFactory();
        var migrator = mf.CreateMigrator();

        var dbVersionsText = migrator.Repository.GetVersion();
        if (!string.IsNullOrEmpty(dbVersionsText))
        {
            // Only the first space-separated token is compared, so "5.2.0 beta" is read as
            // "5.2.0".
            var dbVersionsText1 = dbVersionsText.Split(" ".ToCharArray())[0];
            if (IsDbVersionNewer(dbVersionsText1))
            {
                var msg = ml.ml_string(4899, "Die verwendete Datenbank wurde mit einer neueren GEObüro-Version ({0}) migriert und kann mit dieser GEObüro-Version ({1}) nicht verwendet werden.");
                msg = string.Format(msg, dbVersionsText1, AssemblyProductVersion);
                // For an admin, execution continues after the warning and can still reach the
                // migration dialog.
                if (admin)
                {
                    MessageBox.Show(msg, ml.ml_string(4900, "Versionskonflikt"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    throw new Exception(ml.ml_string(4901, "Versionskonflikt!") + Environment.NewLine + msg);
                }
            }
        }

        if (migrator.Count > 0)
        {
            using (var dlg = new DatabaseMigrationForm(migrator, admin))
            {
                // The splash form is hidden while the modal dialog is open and shown again
                // afterwards, if one exists.
                splashForm?.Hide();
                var res = dlg.ShowDialog();
                splashForm?.Show();

                // Any dialog result other than Cancel counts as success.
                if (res == DialogResult.Cancel)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public static void VerifyDatenbankAnmeldungen(ILizenzManager lizenzManager, IDbConnector connector)
    {
        // Without an active license no login check is made.
        if (!lizenzManager.IsActive)
        {
            return;
        }
        // The callback opens the license dialog for the current database; when it is invoked is
        // decided by DatenbankZugriffsBegrenzer.
        var check = new DatenbankZugriffsBegrenzer(lizenzManager, connector, CoreFactory.CreateUserCommunicatorLazy(),
                                                   () =>
                                                   {
                                                       AboutForm.ShowLizenz(GBDB.Instance, null, false, false);
                                                       return;
                                                   });

        check.Verify();
    }


    /// <summary>
    /// Initialisiert die Lizensierung
    /// </summary>
    /// <param name="ModuleOhneLiz"></param>
    /// <param name="lizenzManager"></param>
    public static void InitLizenzWithVerification(IEnumerable<string> ModuleOhneLiz, LizenzManager lizenzManager)
    {
        // Forwards directly to LizenzInit without any extra verification step.
        LizenzInit(ModuleOhneLiz, lizenzManager);
    }

    public static bool OpenDB()
    {
        bool IsOpen()
        {
            return GBDB.Instance != null;
        }
        // The connection string is initialized before the instance check, so it is set even when
        // false is returned.
        GBDB.InitConnectionStringForEf();

        // Login verification runs only when a database instance exists; otherwise false is
        // returned.
        if (IsOpen())
        {
            VerifyDatenbankAnmeldungen(LizenzManager, GBDB.Instance);
            return true;
        }
        return false;
    }

    #region Cleanup-Methoden

    /// <summary>
    /// Returns true when there is no previous form or it was cleaned up and released. A form whose
    /// DialogResult is OK stays referenced and gives false.
    /// </summary>
    public static bool InitCleanup()
    {
        if (gbform != null)
        {
            gbform.Cleanup();

            if (gbform.DialogResult == DialogResult.OK)
            {
                return false;
            }
            // Releasing the reference makes the next call return true immediately.
            gbform = null;
        }
        return true;
    }

    #endregion //Cleanup-Methoden

    private void SetFormDetailId(string tabelle, string id)
    {
        // If no matching form detail is found, the id is silently not set.
        var fd = FindFormDetail(tabelle, false);
        if (fd != null)
        {
            fd.ID = id;
        }
    }

    private BarItem GetItemByTableName(string name)
    {
        return FindItemByTableName(name);
    }

    private BarItem GetItemByBarItemId(int id)
    {
        return FindItemByBarItemId(id);
    }

    #endregion Methoden

    #endregion Model - Prinzip

    private void AuftragsfilterContextMenuLeeren(object sender, EventArgs args)
    {
        // The filter's menu entries are cleared only while the filter is disabled.
        if (!barEditItemAuftragsfilter.Enabled)
        {
            barEditItemAuftragsfilter.Edit.ContextMenu.MenuItems.Clear();
        }
    }

    /// <summary>
    /// Aktualisiert die Druckliste und führt den Aktualisieren-Befehl des DruckControllers aus.
    /// </summary>
    private void DrucklisteAktualisieren()
    {
        // The print list's controller refreshes only when its form detail exists, but the
        // DruckController command always runs.
        var fd = FindFormDetail("Druckliste", false);
        if (fd != null)
        {
            fd.ObjektController.OnAktualisieren();
        }
        DruckController.AktualisierenCommand.Execute(null);
    }

    /// <summary>
    /// Wraps a raw window handle so it can be used wherever an IWin32Window owner is expected.
    /// </summary>
    private class OutlookWindow : IWin32Window
    {
        public OutlookWindow(IntPtr hwnd)
        {
            Handle = hwnd;
        }

        public IntPtr Handle { get; private set; }
    }


    /// <summary>
    /// Holt das Programm in den Vordergrund und speichert die E-Mail zum Vorgang.
    /// </summary>
    private void InVordergrundHolenUndEmailSpeichern()
    {
        // Wiederherstellen der Form falls minimiert
        if (WindowState == FormWindowState.Minimized)
        {
            // A minimized window is restored before it is brought to the foreground.
            WindowState = FormWindowState.Normal;
        }

        // Form nach vorn holen
        APIsUser32.SetForegroundWindow(Handle);

        SaveEmailToVorgang();
    }

    public struct CopyDataStruct
    {
        public int ID;
        public int Length;
        public string Data;
    }

    public delegate void KonfigurationsAenderungEvent(VELVORA.GEObüro.Parameter.Konfiguration[] einstellungen);

    private delegate FormDetail ShowMdiFormCallback(string name, string id);
}

/// <summary>
/// Both constructors call init, so the image strips are registered whichever constructor is used.
/// </summary>
public class GEObüroIconForm : GBForm
{
    public GEObüroIconForm()
    {
        init();
    }

    #region Konstruktoren

    public GEObüroIconForm(string name) : base(name)
    {
        init();
    }

    private void init()
    {
        // Registers seven named image strips with ImageListManager.
        ImageListManager.AddStrip("GEObüroMain");
        ImageListManager.AddStrip("GBAuftrag");
        ImageListManager.AddStrip("GBAdresse");
        ImageListManager.AddStrip("GBTagebuch");
        ImageListManager.AddStrip("Abrechnungsmodule");
        ImageListManager.AddStrip("GBEingangsrechnung");
        ImageListManager.AddStrip("Terminkalender");
    }

    #endregion Konstruktoren

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(GEObüroIconForm));

        SuspendLayout();

        resources.ApplyResources(this, "$this");
        Name = "GEObüroIconForm";
        
        ResumeLayout(false);
    }
}
