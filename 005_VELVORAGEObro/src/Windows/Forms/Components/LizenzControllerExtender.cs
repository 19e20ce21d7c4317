/*
 * Enables, disables or hides controls, bar items and tab pages according to the module licences
 * each one requires. Each component holds a module list through the designer-provided Lizenz
 * property; components without their own entry share a default item that requires the base module.
 * Processing runs once, when the handle of ActiveControl is first created, and visits every
 * registered component. A component is enabled if its list is empty or any listed module is
 * licensed. Failed tab pages are hidden once their tab control becomes visible, and failed
 * controls can get an explanatory tooltip through an overlaying transparent panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Drawing.Design;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraTab;

namespace VELVORA.GEObüro.Windows.Forms.Components
{

    /// <summary>
    /// Exposes Lizenz as an extender property that the designer reads and writes through GetLizenz,
    /// SetLizenz, ShouldSerializeLizenz and ResetLizenz.
    /// </summary>
    [ProvideProperty("Lizenz", typeof(Component))]
    public class LizenzControllerExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// These are the modules a component can require; the converter turns each value into the
        /// text listed in the tooltip.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Modul
        {
            /// <summary>
            /// Frei
            /// </summary>
            [Description("Frei")]
            FREE,
            /// <summary>
            /// A component whose list contains NONE is skipped by processing and keeps its current
            /// state.
            /// </summary>
            NONE,
            [Description("Grund")]
            BSGRUND,
            [Description("SQL-Rechnung")]
            BSSQLRECH,
            [Description("SQL-Leistungsverzeichnis")]
            BSSQLLV,
            /// <summary>
            /// Tagebuch
            /// </summary>
            [Description("Tagebuch")]
            BSTAGE,
            /// <summary>
            /// Aktenfinder
            /// </summary>
            [Description("Aktenfinder")]
            BSAKTE,
            /// <summary>
            /// MS Outlook Anbindung
            /// </summary>
            [Description("MS Outlook Import/Export")]
            BSOUT,
            [Description("Statistik")]
            BSSTAT,
            [Description("Statistik light")]
            BSSTATLT,
            /// <summary>
            /// Stechuhr
            /// </summary>
            [Description("Stechuhr")]
            BS_STECH,
            /// <summary>
            /// Lohn (Schnittstelle)
            /// </summary>
            [Description("Lohnprogramm Export")]
            BS_LOHN,
            /// <summary>
            /// Buchhaltung
            /// </summary>
            BS_FIBU,
            [Description("Überweisungen und Fälligkeitsliste")]
            BS_FIBUXL,
            /// <summary>
            /// Terminkalender
            /// </summary>
            [Description("Terminkalender")]
            BSTERMIN,
            /// <summary>
            /// Vermesser-Einsatzplanung
            /// </summary>
            [Description("Einsatzplanung")]
            BSPLAN,
            [Description("Dienstreise-Management")]
            BSREISE,
            /// <summary>
            /// Multi
            /// </summary>
            [Description("Multi-Management")]
            BSMULTI,
            /// <summary>
            /// Amt.
            /// </summary>
            [Description("Geschäftsbericht Baden-Württemberg")]
            BSAMT,
            /// <summary>
            /// Zeiterfassung
            /// </summary>
            [Description("Zeiterfassung")]
            BSZEIT,
            /// <summary>
            /// KOMASTER
            /// </summary>
            KOMASTER,
            /// <summary>
            /// BSMC
            /// </summary>
            [Description("ManagementCockpit")]
            BSMC,
            /// <summary>
            /// HOAI
            /// </summary>
            [Description("HOAI")]
            BSHO,
            /// <summary>
            /// BsDokumentenManagement
            /// </summary>
            [Description("Dokumentenmanagement")]
            BSDOKU,
            [Description("Multi-Management inkl Auftragsrecht")]
            BSMULTIAuftragsRecht,
            [Description("Multi-Management mehrerer Firmen")]
            BSMULTIMehrereFirmen,
            [Description("Archiv")]
            BSARCHIV,
            /// <summary>
            /// This value has no case in IsLizensiert, so it counts as not licensed; BSDOKU falls
            /// through the same way.
            /// </summary>
            Disabled
        }

        public class LizenzItem
        {
            /// <summary>
            /// The default requirement is the base module alone.
            /// </summary>
            public Modul[] Module = { Modul.BSGRUND };

            public LizenzItem() { }
        }

        /// <summary>
        /// This single item is returned for every component without its own entry. It must stay
        /// unchanged, which is why getOrCreateLizenzItem creates a separate item before a value is
        /// set.
        /// </summary>
        protected readonly LizenzItem defaultItem;
        /// <summary>
        /// Maps each component to its own LizenzItem; only these components are visited by
        /// Process(manager).
        /// </summary>
        protected Hashtable lizenzItems = new Hashtable();
        /// <summary>
        /// Created on first use by setTooltip and shared by all overlay panels.
        /// </summary>
        private ToolTip tooltip;
        private string tooltipText = ml.ml_string(5034, "Sie haben keines der folgenden Module lizensiert: {0}");
        private Control activeControl;
        private TypeConverter converter;
        /// <summary>
        /// Makes the handle-created processing run only once per assigned ActiveControl.
        /// </summary>
        private bool isHandleCreated;

        [DefaultValue(true)]
        [Category("Verhalten")]
        public bool AutoEnable
        {
            get;
            set;
        }

        [DefaultValue(false)]
        [Category("Verhalten")]
        public bool ShowTooltip
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [Category("Verhalten")]
        public Control ActiveControl
        {
            get { return activeControl; }
            set
            {
                if (activeControl != value)
                {
                    if (activeControl != null)
                    {
                        // Detaches from the previous control so that its handle creation no longer
                        // triggers processing.
                        activeControl.HandleCreated -= new EventHandler(activeControl_HandleCreated);
                    }

                    activeControl = value;

                    if (activeControl != null)
                    {
                        // Removing the handler before adding it keeps it from being attached
                        // twice; resetting the flag lets the new control's first handle creation
                        // run processing again.
                        activeControl.HandleCreated -= new EventHandler(activeControl_HandleCreated);
                        activeControl.HandleCreated += new EventHandler(activeControl_HandleCreated);
                        //wenn ein Handle verfügbar wird und das Control (Text)ändert den state auf visible
                        //setzte die enabled/disabled state neuerliche
                        isHandleCreated = false;
                    }
                }
            }
        }

        /// <summary>
        /// Tab pages whose licence check failed; they are hidden from the tab control's
        /// VisibleChanged event instead of at once.
        /// </summary>
        private List<XtraTabPage> pageListToHide = new List<XtraTabPage>();

        public LizenzControllerExtender()
        {
            global::Initializer.InitDefaults(this, true);
            // Created through the virtual createItem, so a derived item type also serves as the
            // default.
            defaultItem = createItem();
            converter = TypeDescriptor.GetConverter(typeof(Modul));
        }

        public LizenzControllerExtender(System.ComponentModel.IContainer parent)
            : this()
        {
            parent.Add(this);
        }

        /// <summary>
        /// Every control can carry a Lizenz value in the designer; other components, such as bar
        /// items, are registered in code through SetLizenz or SetLizenzOnce.
        /// </summary>
        public virtual bool CanExtend(Object extendee)
        {
            return extendee is Control;
        }

        private void activeControl_HandleCreated(object sender, EventArgs e)
        {
            // Nothing is switched while the form is being designed.
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            if (isHandleCreated)
            {
                //nur einmal beim ersten aufruf auf den text checken
                return;
            }
            isHandleCreated = true;

            // Processes all registered components with the application's licence manager.
            Process(GEObüroMain.LizenzManager);
        }

        [Category("Lizenz-Controller")]
        [Editor(typeof(EnumArrayUIEditor), typeof(UITypeEditor))]
        public Modul[] GetLizenz(Component component)
        {
            // Components without their own entry report the default list, which is BSGRUND alone.
            return GetLizenzItem(component).Module;
        }

        public void SetLizenz(Component component, params Modul[] module)
        {
            // Writes into the component's own item, creating it first, so the shared default item
            // stays untouched.
            getOrCreateLizenzItem(component).Module = module;
        }
        public void SetLizenzOnce(Component component, Modul modul)
        {
            SetLizenz(component, new Modul[] { modul });
        }

        public void Process(LizenzManager manager)
        {
            // Only components with their own entry are visited here; components relying on the
            // default are left as they are.
            foreach (Component comp in lizenzItems.Keys)
            {
                Process(manager, comp);
            }
        }

        public void Process(LizenzManager manager, Component component)
        {
            LizenzItem item = GetLizenzItem(component);
            process(manager, component, item);
        }

        protected virtual void process(LizenzManager manager, Component component, LizenzItem value)
        {
            setPropertiesByLicence(manager, component, value);
        }

        protected virtual LizenzItem createItem()
        {
            return new LizenzItem();
        }

        public LizenzItem GetLizenzItem(Component component)
        {
            if (!lizenzItems.ContainsKey(component))
            {
                return defaultItem;
            }

            return (LizenzItem)lizenzItems[component];
        }

        protected LizenzItem getOrCreateLizenzItem(Component component)
        {
            // The comparison is by identity: only the shared default instance triggers creation of
            // a new item.
            LizenzItem item = GetLizenzItem(component);

            if (item == defaultItem)
            {
                item = createItem();

                lizenzItems.Add(component, item);
            }

            return item;
        }

        protected virtual bool isDefaultItem(LizenzItem item)
        {
            // An item counts as default when it is the shared instance or lists exactly the
            // default modules in the same order.
            return item == defaultItem || isDefaultLizenz(item.Module);
        }

        protected void removeItem(Component component)
        {
            LizenzItem item = GetLizenzItem(component);
            if (isDefaultItem(item))
            {
                // The entry is dropped only when it adds nothing over the default, so
                // Process(manager) no longer visits the component.
                lizenzItems.Remove(component);
            }
        }

        public bool ShouldSerializeLizenz(Component component)
        {
            Modul[] value = GetLizenz(component);

            // Only lists that differ from the default are written by the designer.
            return !isDefaultLizenz(value);
        }

        private bool isDefaultLizenz(Modul[] module)
        {
            // The comparison runs element by element in order. For example, {BSGRUND} matches,
            // {BSGRUND, BSTAGE} fails on length, and {BSTAGE} fails at index 0.
            bool result = (module.Length == defaultItem.Module.Length);

            if (result)
            {
                for (int i = 0; i < defaultItem.Module.Length; i++)
                {
                    result = module[i] == defaultItem.Module[i];
                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        public void ResetLizenz(Component component)
        {
            // Gives the component its own entry holding the default array, rather than removing
            // the entry.
            SetLizenz(component, defaultItem.Module);
        }

        private void setPropertiesByLicence(LizenzManager manager, Component component, LizenzItem item)
        {
            // With AutoEnable off, or with NONE in the list, the component is left untouched.
            if (AutoEnable && !existNoneLicense(item))
            {
                if (!adjustEnabled(manager, component, item))
                {
                    // A tooltip is added only when the check failed and tooltips are switched on.
                    if (ShowTooltip && item.Module.Length != 0)
                    {
                        setTooltip(component, item);
                    }
                }
            }
        }

        private void setTooltip(Component component, LizenzItem lizenzItem)
        {
            // For example, two modules fill the format string with their two texts, separated by a
            // comma.
            string text = string.Format(tooltipText, getModuletext(lizenzItem.Module));

            // Tab pages have their own tooltip property; other controls need the overlay panel
            // below.
            if (component is XtraTabPage)
            {
                ((XtraTabPage)component).Tooltip = text;
            }
            else if (component is Control)
            {
                if (tooltip == null)
                {
                    tooltip = new ToolTip();
                    tooltip.Active = true;
                    tooltip.ShowAlways = true;
                }

                Control control = (Control)component;

                // A disabled control shows no tooltip of its own, so a transparent panel covering
                // it carries the text. The control needs a parent to receive the panel.
                TransparentPanel panel = new TransparentPanel(control);
                panel.MouseEnter += new EventHandler(panel_MouseEnter);
                control.Parent.Controls.Add(panel);
                // Brought to the front so the panel, not the control beneath it, receives the
                // mouse.
                panel.BringToFront();

                tooltip.SetToolTip(panel, text);
            }
        }

        void panel_MouseEnter(object sender, EventArgs e)
        {
            //Fix: ToolTip wird nach dem Aufruf von BringToFront in der selben Routine (setTooltip) neu angezeigt
            tooltip.Active = false;
            tooltip.Active = true;
        }

        private string getModuletext(Modul[] module)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();

            foreach (Modul item in module)
            {
                // Each module becomes its converter text followed by a separator.
                string text = converter.ConvertToString(item);
                result.Append(text);
                result.Append(", ");
            }

            // Cuts the trailing ", ", so for two modules "a, b, " becomes "a, b". setTooltip calls
            // this only for non-empty lists.
            result.Length -= 2;

            return result.ToString();
        }

        private bool adjustEnabled(LizenzManager manager, Component component, LizenzItem lizenzItem)
        {
            bool isEnabled;

            // No item means no requirement.
            if (lizenzItem == null)
            {
                isEnabled = true;
            }
            else
            {
                // An empty list counts as licensed; otherwise the first licensed module ends the
                // loop. For example, {BSTAGE, FREE} is enabled through FREE even without BSTAGE.
                isEnabled = (lizenzItem.Module.Length == 0);

                foreach (Modul modul in lizenzItem.Module)
                {
                    isEnabled |= IsLizensiert(manager, modul);

                    if (isEnabled)
                    {
                        break;
                    }
                }
            }

            // For tab pages, only a failed check has an effect: the page is queued for hiding,
            // never disabled.
            if (component is XtraTabPage)
            {
                if (!isEnabled)
                {
                    //muss verzögert werden, weil der XtraTabPage auf TabControl "pages.Remove(this) 
                    //problematich ist und der Designer RuntimeErrror (null XtraTabPageCollection) wirft...
                    if (pageListToHide.Count == 0)
                    {
                        ((XtraTabPage)component).TabControl.VisibleChanged += new EventHandler(TabControl_VisibleChanged);
                    }
                    // The VisibleChanged handler is attached once, to the tab control of the first
                    // page queued; later pages are only added to the list.
                    pageListToHide.Add((XtraTabPage)component);
                }
            }
            else if (component is BarItem)
            {
                ((BarItem)component).Enabled = isEnabled;
            }
            else if (component is Control)
            {
                ((Control)component).Enabled = isEnabled;
            }

            // Bar items and controls have been switched both ways; the result tells the caller
            // whether a tooltip is needed.
            return isEnabled;
        }

        void TabControl_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every visibility change and hides all queued pages again; nothing here
            // removes pages from the list.
            foreach (var item in pageListToHide)
            {
                item.PageVisible = false;
            }
        }

        private bool existNoneLicense(LizenzItem licenseItem)
        {
            // A single NONE anywhere in the list is enough.
            foreach (Modul lic in licenseItem.Module)
            {
                if (lic == Modul.NONE)
                {
                    return true;
                }
            }

            return false;
        }

        protected bool IsLizensiert(LizenzManager manager, LizenzControllerExtender.Modul modul)
        {
            // Values without a case keep false.
            bool isEnabled = false;

            switch (modul)
            {
                case LizenzControllerExtender.Modul.BSGRUND:
                    isEnabled = manager.Module.BSGRUND;
                    break;
                case LizenzControllerExtender.Modul.BS_LOHN:
                    isEnabled = manager.Module.BS_LOHN;
                    break;
                case LizenzControllerExtender.Modul.BS_STECH:
                    isEnabled = manager.Module.BS_STECH;
                    break;
                case LizenzControllerExtender.Modul.BSZEIT:
                    isEnabled = manager.Module.BSZEIT;
                    break;
                case LizenzControllerExtender.Modul.BSAKTE:
                    isEnabled = manager.Module.BSAKTE;
                    break;
                case LizenzControllerExtender.Modul.BSMULTI:
                    isEnabled = manager.Module.BSMULTIN;
                    break;
                case LizenzControllerExtender.Modul.BSMULTIMehrereFirmen:
                    // Enabled only when CountBsMulti exceeds 1; for example, 2 enables it and 1
                    // does not.
                    isEnabled = manager.Module.CountBsMulti > 1;
                    break;
                case LizenzControllerExtender.Modul.BSMULTIAuftragsRecht:
                    // Also depends on the current user: both the multi licence and unrestricted
                    // order rights are needed.
                    isEnabled = manager.Module.BSMULTIN && GEObüroMain.meineRechte.AuftragsRechte == Rechtegruppe.Enums.Auftrags_Rechte.alle;
                    break;
                case LizenzControllerExtender.Modul.BSOUT:
                    isEnabled = manager.Module.BSOUT;
                    break;
                case LizenzControllerExtender.Modul.BS_FIBU:
                    isEnabled = manager.Module.BS_FIBU;
                    break;
                case LizenzControllerExtender.Modul.BS_FIBUXL:
                    isEnabled = manager.Module.BS_FIBUXL;
                    break;
                case LizenzControllerExtender.Modul.BSREISE:
                    isEnabled = manager.Module.BSREISE;
                    break;
                case LizenzControllerExtender.Modul.BSSQLRECH:
                    isEnabled = manager.Module.BSSQLRECH;
                    break;
                case LizenzControllerExtender.Modul.BSSQLLV:
                    isEnabled = manager.Module.BSSQLLV;
                    break;
                case LizenzControllerExtender.Modul.BSSTAT:
                    isEnabled = manager.Module.BSSTAT;
                    break;
                case LizenzControllerExtender.Modul.BSSTATLT:
                    isEnabled = manager.Module.BSSTATLT;
                    break;
                case LizenzControllerExtender.Modul.BSTAGE:
                    isEnabled = manager.Module.BSTAGE;
                    break;
                case LizenzControllerExtender.Modul.BSTERMIN:
                    isEnabled = manager.Module.BSTERMIN;
                    break;
                case LizenzControllerExtender.Modul.BSPLAN:
                    isEnabled = manager.Module.BSPLAN;
                    break;
                case LizenzControllerExtender.Modul.BSAMT:
                    isEnabled = manager.Module.BSAMT;
                    break;
                case LizenzControllerExtender.Modul.KOMASTER:
                    isEnabled = manager.Module.KOMASTER;
                    break;
                case LizenzControllerExtender.Modul.FREE:
                    // FREE needs no licence.
                    isEnabled = true;
                    break;
                case LizenzControllerExtender.Modul.BSMC:
                    isEnabled = manager.Module.BSMMC;
                    break;
                case LizenzControllerExtender.Modul.BSHO:
                    isEnabled = manager.Module.BSHO;
                    break;
                case LizenzControllerExtender.Modul.BSARCHIV:
                    isEnabled = manager.Module.BSARCH;
                    break;
            }

            return isEnabled;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Clearing the property detaches the handle-created handler from the control.
                ActiveControl = null;
            }
        }

        /// <summary>
        /// An invisible panel laid over a control to carry its tooltip; it follows the control's
        /// location and size through the control's events.
        /// </summary>
        private class TransparentPanel : Panel
        {
            private Control control;

            public TransparentPanel(Control control)
            {
                this.control = control;

                this.Location = control.Location;
                this.Size = control.Size;

                this.control.SizeChanged += new EventHandler(control_SizeChanged);
                this.control.LocationChanged += new EventHandler(control_LocationChanged);
            }

            private void control_LocationChanged(object sender, EventArgs e)
            {
                this.Location = control.Location;
            }

            private void control_SizeChanged(object sender, EventArgs e)
            {
                this.Size = control.Size;
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams result = base.CreateParams;
                    // Adds extended style bit 0x20 to the base styles; together with the empty
                    // background painting below, the panel draws no background of its own.
                    result.ExStyle |= 0x20;
                    return result;
                }
            }

            /// <summary>
            /// Empty, so no background is painted over the control.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            { }
        }
    }
}
