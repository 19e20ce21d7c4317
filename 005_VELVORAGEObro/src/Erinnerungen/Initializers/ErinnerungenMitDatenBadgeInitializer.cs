/*
 * Keeps a count badge on the reminders bar item in step with ErinnerungenMonitor. The badge is
 * created once in the constructor and attached to the AdornerUIManager at the item's top right.
 * Each AbfragenChecked event is passed to the UI thread through the given control. There the
 * number of queries with data is written into the badge, and the badge is hidden when that number
 * is zero.
 */
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraBars;
using VELVORA.Core;
using NLog;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Erinnerungen.Initializers
{
    class ErinnerungenMitDatenBadgeInitializer
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly AdornerUIManager adornerUiManager;
        private readonly BarItem barSubItemErinnerungenMitDaten;
        private readonly ErinnerungenMonitor erinnerungenMonitor;
        private readonly Color geobüroColor;
        private readonly Badge badgeErinnerungen;

        public ErinnerungenMitDatenBadgeInitializer(BarItem barSubItemErinnerungenMitDaten, AdornerUIManager adornerUiManager, ErinnerungenMonitor erinnerungenMonitor,
            Color geobüroColor, Control geobüroControl)
        {
            this.geobüroColor = geobüroColor;
            this.erinnerungenMonitor = erinnerungenMonitor;
            this.barSubItemErinnerungenMitDaten = barSubItemErinnerungenMitDaten;
            this.adornerUiManager = adornerUiManager;
            badgeErinnerungen = this.CreateErinnerungenBadge();

            // Control.Invoke runs the refresh on the thread that owns the control and blocks the
            // raising thread until the refresh finishes.
            this.erinnerungenMonitor.AbfragenChecked += delegate (object _, EventArgs __)
            {
                geobüroControl.Invoke(new Action(this.RefreshErinnerungenBadge));
                return;
            };
        }

        private void RefreshErinnerungenBadge()
        {
            LogWriter.Info(Logger, this);
            var erinnerungenMitDatenCount = GetErinnerungenMitDatenCount();
            LogWriter.Debug(Logger, this, string.Format("Gefundene Abfragen mit Daten = {0}", erinnerungenMitDatenCount));

            // The text is set before visibility, so the badge never appears showing the previous
            // count.
            ShowCountAsBadge(erinnerungenMitDatenCount);
            ShowBadgeIfDataFound(erinnerungenMitDatenCount);
        }

        private void ShowBadgeIfDataFound(int erinnerungenMitDatenCount)
        {
            badgeErinnerungen.Visible = erinnerungenMitDatenCount > 0;
        }

        private void ShowCountAsBadge(int erinnerungenMitDatenCount)
        {
            badgeErinnerungen.Properties.Text = erinnerungenMitDatenCount.ToString();
        }

        private int GetErinnerungenMitDatenCount()
        {
            // Counts every name in AbfragenWithExistingData; the predicate accepts all elements.
            return erinnerungenMonitor.AbfragenWithExistingData.Count(x => true);
        }

        private Badge CreateErinnerungenBadge()
        {
            var badge = new Badge();
            badge.TargetElement = this.barSubItemErinnerungenMitDaten;
            badge.Properties.Location = ContentAlignment.TopRight;
            badge.Appearance.BackColor = this.geobüroColor;
            // The badge starts visible, before any check has set its text.
            badge.Visible = true;
            this.adornerUiManager.Elements.Add(badge);
            return badge;
        }

    }
}
