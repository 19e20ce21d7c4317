/*
 * Supports the main MDI window with menus, child windows, support tools and a background document
 * monitor. Other components can add menu entries or open a control in a new child window, and the
 * window's system menu gains a user-settings submenu. Most support entries log the click, then
 * open a dialog, build a mail or start a helper program from the application folder. The document
 * monitor polls document rows and compares each row's lock flag with the file's real lock state.
 * InitDokumentenMonitor must run before StartDokumentenMonitor, because the worker uses the
 * repository and controller it creates, and StopDocumentenMonitor wakes and waits for that worker.
 */
using Autofac;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.IO;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Dokumente.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Rechtegruppe;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows;
using VELVORA.GEOgraf;
using VELVORA.Terminkalender.Contracts;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        /// <summary>
        /// The setter is private, so the scope can only be assigned inside this class, and it must
        /// be set before the license-terms handlers resolve from it.
        /// </summary>
        public ILifetimeScope IoC
        {
            get;
            private set;
        }

        /// <summary>
        /// The manager is created on the first read while the field is null, so assigning null only
        /// makes the next read create a new one.
        /// </summary>
        public static HistoryManager History
        {
            get
            {
                if (history == null)
                {
                    history = new HistoryManager();
                }
                return history;
            }

            set
            {
                history = value;
            }
        }

        public static int? DatabaseSizeInM
        {
            get
            {
                return databaseSizeInM;
            }
            private set
            {
                databaseSizeInM = value;
            }
        }

        /// <summary>
        /// The submenu is looked up by its caption as the item name, and a new one is named the
        /// same way. Two calls with the same submenu caption therefore add both buttons under one
        /// submenu. An existing item with that name that is not a BarSubItem leads to a new submenu
        /// instead.
        /// </summary>
        public void AddMenuItem(string subMenuCaption, string caption, System.Drawing.Image icon, Action clickAction)
        {
            barManager1.BeginUpdate();
            if (barManager1.Items[subMenuCaption] is not BarSubItem menuItem)
            {
                menuItem = new BarSubItem(barManager1, subMenuCaption)
                {
                    Name = subMenuCaption
                };

                barManager1.MainMenu.AddItem(menuItem);
            }
            BarButtonItem newItem = new(barManager1, caption)
            {
                Glyph = icon
            };
            // The sender and arguments are discarded, and the action runs again on every click.
            newItem.ItemClick += (_, __) => clickAction();
            menuItem.AddItem(newItem);
            barManager1.EndUpdate();
        }

        /// <summary>
        /// Wraps the control in a GBControl that carries the controller, then places that in a new
        /// MDI child window captioned with the given text.
        /// </summary>
        public void OpenControl(string caption, System.Drawing.Image image, System.Windows.Forms.Control control, IDefaultController controller)
        {
            FormDetail f = new()
            {
                MdiParent = this
            };
            control.Dock = DockStyle.Fill;
            Controls.GBControl gc = new();
            gc.Controls.Add(control);
            // Index 0 puts the child at the top of the z-order, so WinForms docks it last and its
            // Fill takes whatever space other docked children leave.
            gc.Controls.SetChildIndex(control, 0);
            gc.Controller = controller;
            gc.Dock = DockStyle.Fill;
            f.ObjektControl = gc;
            f.Controls.Add(gc);
            f.Controls.SetChildIndex(gc, 0);
            f.Text = caption;
            // Without an image, the form keeps its default icon.
            if (image != null)
            {
                f.Icon = ImageConverter.ConvertToIcon(image, MF_POPUP);
            }
            f.AuswahlLabel.Text = caption;
            f.Show();
        }

        /// <summary>
        /// GetSystemMenu needs a window handle, and the appended flag stops a repeated call from
        /// inserting the submenu twice.
        /// </summary>
        private void AppendSystemMenu()
        {
            if (IsHandleCreated && !appended)
            {
                benutzerEinstellungenMenu = new ContextMenu();
                new SettingsContextMenuInitializer(benutzerEinstellungenMenu, SettingsController, new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator(this)), new Lazy<SerializationBinder>(() => new Data.AdjustAssemblyBinder()));
                IntPtr systemMenuHandle = GetSystemMenu(Handle, false);
                // The settings popup goes to position 0 and the separator to position 1, so both
                // appear above the standard system menu entries.
                InsertMenu(systemMenuHandle, 0, MF_BYPOSITION + MF_POPUP, benutzerEinstellungenMenu.Handle, "Benutzereinstellungen");
                InsertMenu(systemMenuHandle, 1, MF_BYPOSITION + MF_SEPARATOR, IntPtr.Zero, null); // separator
                appended = true;
            }
        }

        /// <summary>
        /// A click that IsAufrufenErlaubt refuses is ignored without logging.
        /// </summary>
        private void barLargeButtonItemLizenzAktualisieren_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!IsAufrufenErlaubt(e))
            {
                return;
            }

            LogToTrimbleEventOpen(barLargeButtonItemLizenzAktualisieren);
            AboutForm.ShowLizenz(Data.OleDb.GBDB.Instance, null, true, false);
        }

        private void barButtonItemProcessMonitor_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemProcessMonitor);
            LaunchProgram(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProcessMonitor", "Procmon.exe"), null, null);
        }

        private void barButtonItemMailSysteminformation_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemMailSysteminformation);
            string message = "Sehr geehrter GEObüro-Support,\r\n\r\nich habe folgende Frage zu GEObüro:\r\n\r\n";
            string to = "support@vendor.example";
            // The subject carries the office name and the version, as built by GetSubject.
            string subject = GetSubject();
            new Mail().To(to, subject, message);
        }

        private void barButtonItemSystemanalyse_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemSystemanalyse);

            string subject = GetSubject();
            // The connection string builder is assembled only to obtain the password that is
            // passed to the helper program.
            Data.BüroKurznamePasswort kpw = new(new Data.BüroKurzname(lizenzManager));
            Data.DbApplicationName appName = new(LizenzManager, new SystemInfo(), GEObüroParameter);
            Data.GbConnectionStringBuilder gbConString = new(LizenzManager, kpw, appName, null);
            // Each argument is wrapped in double quotes so paths with spaces stay one argument.
            // UseShellExecute false starts the executable directly rather than through the shell.
            LaunchProgram(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysInfoMail.exe"), "\"" + Data.OleDb.GBDB.Instance.UDLFile + "\" \"" + gbConString.PW + "\" \"" + subject + "\"", info =>
            {
                info.UseShellExecute = false;
            });
        }

        /// <summary>
        /// For example, an office name "Nord" with version 5 gives "Supportanfrage (Nord,
        /// Versionsnummer: 5 )".
        /// </summary>
        private string GetSubject() => "Supportanfrage (" + lizenzManager.Lizenz.BueroName + ", Versionsnummer: " + GEObüroParameter.Version + " )";

        private void InitDokumentenMonitor()
        {
            // The rights are passed as a lambda, so each load reads the current value of
            // meineRechte rather than a copy taken here.
            dokumentMonitorRepository = new DataTableRepository(new DbConnectorAdapter(Data.OleDb.GBDB.Instance), new GEObüro.Dokumente.Data.DokumentMonitorQuery(GEObüroParameter, true, () => meineRechte, true));
            dokumentMonitorRepository.ReadUncommited = true;
            dokumentBearbeitungsEndeController = new DokumentBearbeitungsEndeController(DokumentenManagement.Instance);
        }

        private void StartDokumentenMonitor()
        {
            // A fresh collection per start keeps a wake-up item left by an earlier stop from
            // cutting the first wait short.
            dokumentMonitorBlocking = new BlockingCollection<int>();
            backgroundWorkerDokumentMonitor.RunWorkerAsync();
        }

        private void StopDocumentenMonitor()
        {
            backgroundWorkerDokumentMonitor.CancelAsync();
            // The added item wakes the worker's TryTake at once instead of after the full
            // interval.
            dokumentMonitorBlocking.Add(0);
            while (backgroundWorkerDokumentMonitor.IsBusy)
            {
                // The worker calls Invoke onto this thread, so the wait must keep pumping
                // messages, or a pending Invoke and this loop would block each other.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private void BackgroundWorkerDokumentMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!backgroundWorkerDokumentMonitor.CancellationPending && !IsDisposed)
            {
                // Loading is skipped while a transaction is active or outside the system's started
                // and not yet finished phase, but the wait below still runs.
                if (!IsDisposed && !TransactionsGuard.IsActive && BaseDataRowViewModel.SystemStarted && !BaseDataRowViewModel.SystemFinished)
                {
                    ExceptionHandlerForDbConnectionKillStatus.Execute(() =>
                    {
                        dokumentMonitorRepository.Load();
                    });
                    foreach (DataRow row in dokumentMonitorRepository.DataTable.Rows)
                    {
                        if (backgroundWorkerDokumentMonitor.CancellationPending)
                        {
                            break;
                        }
                        var item = new Dokumente.Data.DokumentMonitorItem(row);
                        // Rows whose file no longer exists are left unchanged.
                        if (File.Exists(item.Dateipfad))
                        {
                            bool locked = FileLock.IsFileLocked(item.Dateipfad);
                            // A row flagged as locked whose file is now free has finished editing.
                            // The controller accepts it on the UI thread, and Invoke waits until
                            // it is done.
                            if (!locked && item.DateiSperre)
                            {
                                if (!IsDisposed)
                                {
                                    Invoke(new Action(() =>
                                    {
                                        dokumentBearbeitungsEndeController.AcceptChanges(new Dokumente.Data.IDokumentMonitorItem[] { item });
                                    }));
                                }
                            }
                            else
                            {
                                // In every other case the flag takes the file's current state; a
                                // change here makes HasChanges true and triggers the save below.
                                item.DateiSperre = locked;
                            }
                        }
                    }
                    if (!IsDisposed && dokumentMonitorRepository.HasChanges())
                    {
                        dokumentMonitorRepository.Save();
                    }
                }
                if (!backgroundWorkerDokumentMonitor.CancellationPending)
                {
                    // Waits up to the interval, or returns early when StopDocumentenMonitor adds
                    // an item; the taken item is discarded.
                    dokumentMonitorBlocking.TryTake(out _, DokumentenMonitorMillisecondsInterval);
                }
            }
        }

        private void barButtonItemLizenzbestimmungen_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemLizenzbestimmungen);

            // The terms object is resolved anew on each click.
            Lizenzbestimmungen lizenzbestimmungen = IoC.Resolve<Lizenzbestimmungen>();
            lizenzbestimmungen.Open();
        }

        private void ToggleMenuItemLizenzbestimmungen()
        {
            Lizenzbestimmungen lizenzbestimmungen = IoC.Resolve<Lizenzbestimmungen>();
            // The menu entry is enabled only when the terms exist.
            barButtonItemLizenzbestimmungen.Enabled = lizenzbestimmungen.Exist();
        }

        private void barButtonItemHotline_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemHotline);

            HotlineCall hotlineCall = new(GEObüroParameter, Data.OleDb.GBDB.Instance);
            hotlineCall.Start();
        }

        private void barLargeButtonItemGeöffneteFenster_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the tabbed view's dialog listing the open windows.
            tabbedView1.Controller.ShowWindowsDialog();
        }
    }
}
