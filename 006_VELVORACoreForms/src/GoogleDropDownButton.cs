/*
 * Adds check items to a settings drop-down button and turns a click into one of four events,
 * chosen by the button's ImageIndex once the base click handler has run. Each item is added with
 * an index that matches a case in DropDownButton_Click. Indices 0, 1 and 5 raise Visualisieren,
 * CalcRoute and CalcRouteKoordinaten, and any other index raises ShowInGEOgraf. In design mode no
 * items are added and both item fields stay null.
 */
using System;
using DevExpress.XtraBars;
using MultiLang;

namespace VELVORA.Core.Forms
{
    public class GoogleDropDownButton : SettingsDropDownButton
    {
        private readonly BarCheckItem geografItem;
        private BarCheckItem routeMitKoordinateItem;

        public GoogleDropDownButton()
        {
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                // The numbers passed to addCheckItem (0, 1, 5, 4) are the same values that the
                // switch in DropDownButton_Click tests on ImageIndex.
                addCheckItem(0, ml.ml_string(2471, "Visualisieren"));
                addCheckItem(1, ml.ml_string(1793, "Route"));
                this.routeMitKoordinateItem = addCheckItem(5, "Route (mit Koordinaten)");
                geografItem = addCheckItem(4, "GEOgraf");
                // The GEOgraf entry starts hidden, and only ShowGEOgrafItem makes it visible.
                geografItem.Visibility = BarItemVisibility.Never;
            }
        }


        public void ShowGEOgrafItem()
        {
            geografItem.Visibility = BarItemVisibility.Always;
        }

        public void HideRouteMitKoordinate()
        {
            this.routeMitKoordinateItem.Visibility = BarItemVisibility.Never;
        }

        protected override void DropDownButton_Click(object sender, EventArgs e)
        {
            // ImageIndex is read only after the base handler has finished, so the switch sees
            // whatever state the base click leaves behind.
            base.DropDownButton_Click(sender, e);

            switch (ImageIndex)
            {
                case 0:
                    OnVisualisieren();
                    break;
                case 1:
                    OnCalcRoute();
                    break;
                case 5:
                    this.OnCalcRouteKoordinaten();
                    break;
                // Every index other than 0, 1 or 5 lands here, including 4, the index of the
                // GEOgraf item.
                default:
                    OnShowInGEOgraf(this, EventArgs.Empty);
                    break;
            }
        }

        private void OnCalcRouteKoordinaten()
        {
            this.CalcRouteKoordinaten?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler CalcRouteKoordinaten;

        public event EventHandler Visualisieren;
        protected void OnVisualisieren()
        {
            Visualisieren?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CalcRoute;
        protected void OnCalcRoute()
        {
            CalcRoute?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ShowInGEOgraf;
        /// <summary>
        /// This is virtual and forwards the caller's sender and args unchanged, unlike the other
        /// raisers, which always pass this and EventArgs.Empty.
        /// </summary>
        protected virtual void OnShowInGEOgraf(object sender, EventArgs e)
        {
            ShowInGEOgraf?.Invoke(sender, e);
        }
    }
}
