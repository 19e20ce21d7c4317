/*
 * Switches a BarManager's large buttons between showing and hiding their large images. The
 * constructor records the LargeImageIndex of each BarLargeButtonItem present at that moment.
 * SetLargeIcons restores those indexes when turning large icons on and sets -1 when turning them
 * off. It also copies the flag onto the manager controller's bar properties when a controller
 * exists. Listeners learn of each change through LargeIconsChanged and PropertyChanged.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Filtering;
    using VELVORA.Core.Components;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public class BarItemLargeIconsChanger : INotifyPropertyChanged
    {
        private readonly BarManager barManager;
        /// <summary>
        /// Starts false whatever the bars currently show; only SetLargeIcons changes it.
        /// </summary>
        private bool largeIcons;
        /// <summary>
        /// Holds each button's large image index, recorded once in the constructor. Every
        /// BarLargeButtonItem must be in the manager before construction, because the dictionary
        /// lookup in SetLargeIcons throws for a button that has no entry.
        /// </summary>
        private readonly Dictionary<BarLargeButtonItem, int> largeIconDict = new Dictionary<BarLargeButtonItem, int>();

        public event CheckedChangedEventHandler LargeIconsChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public BarItemLargeIconsChanger(BarManager barManager)
        {
            this.barManager = barManager;
            foreach (BarItem barItem in barManager.Items)
            {
                BarLargeButtonItem item = barItem as BarLargeButtonItem;
                if (item != null)
                {
                    this.largeIconDict.Add(item, item.LargeImageIndex);
                }
            }
        }

        private void RaiseLargeIconsChanged(bool largeIcons)
        {
            CheckedChangedEventHandler largeIconsChanged = this.LargeIconsChanged;
            if (largeIconsChanged != null)
            {
                largeIconsChanged(this, new CheckedChangedEventArgs(largeIcons));
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }

        public void SetLargeIcons(bool largeIcons)
        {
            if (this.barManager.Controller != null)
            {
                this.barManager.Controller.PropertiesBar.LargeIcons = largeIcons;
            }
            foreach (BarItem item in this.barManager.Items)
            {
                if (item is BarLargeButtonItem)
                {
                    BarLargeButtonItem largeButtonItem = (BarLargeButtonItem) item;
                    // Example: a button recorded with index 5 gets 5 back when largeIcons is true
                    // and -1 when it is false.
                    largeButtonItem.LargeImageIndex = largeIcons ? this.largeIconDict[largeButtonItem] : -1;
                }
            }
            this.largeIcons = largeIcons;
            this.RaiseLargeIconsChanged(largeIcons);
            // Called directly, SetLargeIcons raises every notification itself, without the
            // equality check that the LargeIcons setter performs.
            PropertyChangedExtensions.Raise(this.PropertyChanged, () => this.LargeIcons);
        }

        public bool LargeIcons
        {
            get
            {
                return this.largeIcons;
            }
            set
            {
                // An unchanged value does nothing, so setting the same value again raises no
                // events.
                if (this.largeIcons != value)
                {
                    this.SetLargeIcons(value);
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(LargeIcons)));
                }
            }
        }
    }
}
