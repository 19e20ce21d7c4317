/*
 * Swaps in a customization manager on a DevExpress bar manager, so the design menu for a large
 * button item gets working commands to show or hide its caption on the bar. The manager creates
 * custom helpers, and the helpers create the custom customization manager. That manager opens a
 * custom item menu for the link selected during customization, and the menu wires the caption
 * commands before it pops up.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization.Helpers;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.ViewInfo;

namespace VELVORA.Core.Forms
{
    public class LargeButtonBarManager:BarManager
    {
        protected override BarManagerHelpers CreateHelpers()
        {
            return new LargeButtonBarManagerHelpers(this);
        }

        /// <summary>
        /// Re-exposes the base selection info internally so the customization manager can read the
        /// selected link.
        /// </summary>
        protected new internal BarSelectionInfo SelectionInfo { get { return base.SelectionInfo; } }
    }

    public class LargeButtonBarManagerHelpers : BarManagerHelpers
    {
        public LargeButtonBarManagerHelpers(BarManager manager) : base(manager)
        {
        }

        protected override BarCustomizationManager CreateCustomizationManager()
        {
            return new LargeButtonBarCustomizationManager(Manager);
        }
    }

    public class LargeButtonBarCustomizationManager : BarCustomizationManager
    {
        public LargeButtonBarCustomizationManager(BarManager manager) : base(manager)
        {
        }

        LargeButtonBarManager LargeButtonBarManager => Manager as LargeButtonBarManager;

        public override void ShowItemDesigner()
        {
            // This runs only during runtime customization or at design time; a missing selection
            // hides the designer instead.
            if (!IsCustomizing && !Manager.IsDesignMode)
            {
                return;
            }
            if (LargeButtonBarManager.SelectionInfo.CustomizeSelectedLink == null)
            {
                HideItemDesigner();
                return;
            }
            // The design-time manager must exist before ShowLinkMenu runs, because the menu is
            // built from its DesignManager.
            CreateDesignTimeManager();
            ShowLinkMenu(LargeButtonBarManager.SelectionInfo.CustomizeSelectedLink);
        }

        public void ShowLinkMenu(BarItemLink link)
        {
            DesignTimeMenu = new LargeButtonItemDesignMenu(Manager, DesignTimeManager.DesignManager, link);
            DesignTimeMenu.ShowPopup(Control.MousePosition);
        }

        protected PopupMenu DesignTimeMenu
        {
            // DesignMenu is non-public on DesignTimeManager, so it is read and written through
            // reflection.
            get { return (PopupMenu)GetDesignMenuProperty().GetValue(DesignTimeManager, null); }
            set { GetDesignMenuProperty().SetValue(DesignTimeManager, value, null); }
        }

        protected PropertyInfo GetDesignMenuProperty()
        {
            return typeof(DesignTimeManager).GetProperty("DesignMenu", BindingFlags.NonPublic | BindingFlags.Instance);
        }
    }

    public class LargeButtonItemDesignMenu : DesignTimeManager.ItemDesignMenu
    {
        private BarItemLink designLink;

        public LargeButtonItemDesignMenu(BarManager manager, BarManager designManager, BarItemLink link) : base(manager, designManager, link)
        {
            // Kept so the click handlers know which item's caption to change.
            designLink = link;
        }

        protected override void OnBeforePopup(CancelEventArgs e)
        {
            base.OnBeforePopup(e);
            // Caption commands are wired only for large button items, and they are found by the
            // TextOn and TextOff tags on the menu items.
            if (designLink.Item is BarLargeButtonItem)
            {
                AddEvents();
            }
        }

        private void AddEvents()
        {
            foreach (BarItemLink link in ItemLinks)
            {
                // Tag?.Equals(...) == true treats untagged items as non-matching instead of
                // throwing.
                if (link.Item.Tag?.Equals(BarItemHelper.BarItemType.TextOn) == true)
                {
                    link.Item.ItemClick += delegate
                    {
                        ShowItemText(true);
                    };
                }
                else if (link.Item.Tag?.Equals(BarItemHelper.BarItemType.TextOff) == true)
                {
                    link.Item.ItemClick += delegate
                    {
                        ShowItemText(false);
                    };
                }
            }
        }

        private void ShowItemText(bool visible)
        {
            ((BarLargeButtonItem)designLink.Item).ShowCaptionOnBar = visible;
        }
    }
}
