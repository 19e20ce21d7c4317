/*
 * Rebuilds a popup menu so it lists one button per query that ErinnerungenMonitor last found with
 * data. Each AbfragenChecked event is passed to the UI thread through the given control. Inside a
 * BarManager update, all existing links of the popup are removed together with their items. Then a
 * new BarButtonItem is created for each name, using the images of barItemErinnerungen and a click
 * handler that passes the name to showErinnerung.
 */
using DevExpress.XtraBars;
using VELVORA.Core;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Erinnerungen.Initializers
{
    class ErinnerungenMitDatenBarSubItemInitializer
    {
        private readonly Action<string> showErinnerung;
        private readonly ErinnerungenMonitor erinnerungenMonitor;
        private readonly PopupMenu popupMenu;
        private readonly BarButtonItem barItemErinnerungen;

        /// <summary>
        /// Menu items are registered with the bar manager that owns the popup menu.
        /// </summary>
        private BarManager BarManager => popupMenu.Manager;

        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public ErinnerungenMitDatenBarSubItemInitializer(PopupMenu popupMenu, Action<string> showErinnerung, ErinnerungenMonitor erinnerungenMonitor, Control control, BarButtonItem barItemErinnerungen)
        {
            this.barItemErinnerungen = barItemErinnerungen;
            this.popupMenu = popupMenu;
            this.erinnerungenMonitor = erinnerungenMonitor;
            this.showErinnerung = showErinnerung;

            this.erinnerungenMonitor.AbfragenChecked += delegate (object _, EventArgs __)
            {
                control.Invoke(new Action(this.RefreshErinnerungenMitDatenMenuItems));
                return;
            };
        }

        private void RefreshErinnerungenMitDatenMenuItems()
        {
            LogWriter.Info(Logger, this);
            try
            {
                // The finally block ends the update even when clearing or adding throws, so the
                // bar manager is not left in update mode.
                BarManager.BeginUpdate();
                this.ClearErinnerungenMitDatenMenuItems();
                this.AddErinnerungenMitDatenMenuItems();
            }
            finally { BarManager.EndUpdate(); }
        }

        private void ClearErinnerungenMitDatenMenuItems()
        {
            LogWriter.Info(Logger, this);
            // Every link in the popup is removed, not only links added here, and the item behind
            // each link is also removed from the manager's items.
            foreach (var itemLink in this.GetListWithTempErinnerungsItems())
            {
                this.popupMenu.RemoveLink(itemLink);
                BarManager.Items.Remove(itemLink.Item);
            }
        }

        private List<BarItemLink> GetListWithTempErinnerungsItems()
        {
            // Links are removed while iterating a copy, because RemoveLink changes ItemLinks.
            return new List<BarItemLink>(this.popupMenu.ItemLinks);
        }

        private void AddErinnerungenMitDatenMenuItems()
        {
            LogWriter.Info(Logger, this);
            foreach (var name in erinnerungenMonitor.AbfragenWithExistingData)
            {
                this.AddErinnerungMitAbfrageMenuItem(name);
            }
        }

        private void AddErinnerungMitAbfrageMenuItem(string abfrageName)
        {
            LogWriter.Info(Logger, this);
            var erinnerungMenuItem = this.CreateErinnerungMitAbfrageMenuItem(abfrageName);
            this.AddErinnerungMitAbfrageMenuItem(erinnerungMenuItem);
        }

        private void AddErinnerungMitAbfrageMenuItem(BarButtonItem menuItem)
        {
            BarManager.Items.Add(menuItem);
            this.popupMenu.AddItem(menuItem);
        }

        private BarButtonItem CreateErinnerungMitAbfrageMenuItem(string abfrageName)
        {
            LogWriter.Info(Logger, this);
            var barButtonMenuItem = new BarButtonItem(BarManager, abfrageName)
            {
                ImageIndex = barItemErinnerungen.ImageIndex,
                LargeImageIndex = barItemErinnerungen.LargeImageIndex
            };
            // abfrageName is captured per item, so each button opens the query it was created for.
            barButtonMenuItem.ItemClick += delegate (object _, ItemClickEventArgs __)
            {
                this.showErinnerung.Invoke(abfrageName);
                return;
            };

            return barButtonMenuItem;
        }
    }
}
