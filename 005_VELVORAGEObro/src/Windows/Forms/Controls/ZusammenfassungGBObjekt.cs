/*
 * Gives GEObüro objects a summary check box and tab pages whose content controls are created on
 * demand. A derived class supplies the check box layout item and the selected tab page by
 * overriding the two virtual getters. setZusammenfassung creates the check box on its first call,
 * sets its visibility and pushes the resulting summary flag, read-only state and delete right into
 * a GBXXXListe, then reselects the list when needed. CreateOrGetControl fills an empty tab page
 * once and later returns the control already there, and RejectChanges forwards to that control of
 * the selected page.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class ZusammenfassungGBObjekt : GBObjekt
    {
        /// <summary>
        /// Layout item holding the summary check box; its visibility, not only the check state,
        /// decides whether summary mode is active.
        /// </summary>
        private LayoutControlItem checkBoxItem;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Stays null until the first setZusammenfassung call, so members that use it check for
        /// null first.
        /// </summary>
        private GBCheckBox checkZusammenfassung;

        /// <summary>
        /// True only outside design mode, once the check box exists, while its item is not set to
        /// Never and the box is fully checked; an indeterminate state counts as off.
        /// </summary>
        public bool IsZusammenfassungAktiv
        {
            get
            {
                return (!DesignMode && checkBoxItem != null && checkZusammenfassung != null && checkBoxItem.Visibility != LayoutVisibility.Never &&
                    checkZusammenfassung.CheckState == CheckState.Checked);
            }
        }

        public ZusammenfassungGBObjekt()
            : base()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab page shown now; each object with tab pages names its own.
        /// </summary>
        protected virtual LayoutControlGroup GetSelectedTabPage() => null;

        /// <summary>
        /// Hides the check box on every tab switch; only a later setControlsForZusammenfassung call
        /// shows it again.
        /// </summary>
        protected virtual void tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetVisibilityForZusammenfassung();
        }

        protected void SetVisibilityForZusammenfassung()
        {
            if (checkZusammenfassung != null)
            {
                SetCheckBoxVisible(false);
            }
        }

        private void SetCheckBoxVisible(bool visible)
        {
            SetLayoutItemVisible(checkBoxItem, visible);
        }

        protected void SetLayoutItemVisible(BaseLayoutItem item, bool visible)
        {
            LayoutItemHelper.SetVisible(item, visible);
        }

        protected System.Windows.Forms.Control FirstControlFrom(LayoutGroup group)
        {
            if (group == null)
            {
                return null;
            }
            // Only a first item that is a LayoutControlItem counts; any other first item yields
            // null.
            if (group.Items.Count > 0 && group.Items[0] is LayoutControlItem)
            {
                return ((LayoutControlItem)group.Items[0]).Control;
            }

            return null;

        }

        /// <summary>
        /// On an empty page the passed control is named, added and, if it is a GBControl,
        /// initialized for first use; on a filled page the passed control is not used and the
        /// page's first control is returned, so callers use the flag for one-time setup.
        /// </summary>
        protected (Control control, bool createNew) CreateOrGetControl(LayoutControlGroup tabPage, Control createControl)
        {
            bool createNew = false;
            Control control;

            if (!ExistControlsOnTabPage(tabPage))
            {
                control = createControl;
                AddControlToTabPage(tabPage, control);
                if (control is GBControl gbControl)
                {
                    gbControl.InitializeForFirstUsage();
                }
                createNew = true;
            }
            else
            {
                control = FirstControlFrom(tabPage);
            }

            return (control, createNew);
        }

        private bool ExistControlsOnTabPage(LayoutControlGroup tabPage)
        {
            return tabPage.Items.Count != 0;
        }

        protected LayoutControlItem AddControlToTabPage(LayoutControlGroup tabPage, Control control)
        {
            string name = GetTabPageCaption(tabPage);
            this.SetControlName(control, name);
            return AddControlToTabPage(tabPage, control, name);
        }

        private void SetControlName(Control control, string name)
        {
            string oldName = control.Name;

            // Only an empty name, "GBObjekt" or a name ending in a digit such as "gbControl1" is
            // replaced by the tab caption. The empty check must come first, because the digit test
            // reads the last character.
            if (!string.IsNullOrEmpty(oldName) && !IsDefaultGBObjektControlName(oldName) && !IsDesignerControlDefaultName(oldName))
            {
                return;
            }

            control.Name = name;
        }

        private bool IsDesignerControlDefaultName(string controlName)
        {
            return char.IsDigit(controlName[controlName.Length - 1]);
        }

        private bool IsDefaultGBObjektControlName(string controlName)
        {
            return controlName == "GBObjekt";
        }

        private LayoutControlItem AddControlToTabPage(LayoutControlGroup tabPage, Control control, string name)
        {
            var item = tabPage.AddItem(name, control);
            // The label is hidden, so the item shows only the control.
            item.TextVisible = false;
            return item;
        }

        protected string GetTabPageCaption(LayoutGroup page)
        {
            return page.Text;
        }

        protected string GetTabPageName(LayoutGroup page)
        {
           // Removes every occurrence, so "tabPageAdressen" becomes "Adressen".
           return page.Name.Replace("tabPage", "");
        }

        protected void setZusammenfassung(GBXXXListe gbListe, bool enableZusammenfassung, GBZugriffsrecht recht)
        {
            if (checkZusammenfassung == null)
            {
                CreateCheckZusammenfassung();
            }

            // Read before setControlsForZusammenfassung overwrites the flag, so the comparison
            // below can see a change.
            var alteZusammenfassung = gbListe?.Zusammenfassung;
            setControlsForZusammenfassung(gbListe, enableZusammenfassung, recht);

            if (gbListe != null)
            {
                // A new select is set when the summary mode changed, when the list has no current
                // element, or when that element has neither ElementId nor SqlString.
                if (alteZusammenfassung != gbListe.Zusammenfassung || gbListe.CurrentElem == null || (gbListe.CurrentElem.ElementId == null && gbListe.CurrentElem.SqlString == null))
                {
                    gbListe.SetSelect(CurrentElem);
                }
            }
        }

        protected virtual void setControlsForZusammenfassung(GBXXXListe gbListe, bool enableZusammenfassung, GBZugriffsrecht recht)
        {
            // Visibility is set first because IsZusammenfassungAktiv, read below, is false while
            // the item is hidden.
            SetCheckBoxVisible(enableZusammenfassung);
            if (gbListe != null)
            {
                var dataGrid = (CustomDataGrid)gbListe.DataGrid;
                // Deleting needs an editable object and a delete right that exists and is allowed;
                // a missing right counts as none.
                dataGrid.AllowDelete = !ReadOnly && recht.Löschen != null && recht.Löschen.Erlaubt;
                gbListe.Zusammenfassung = IsZusammenfassungAktiv;
                gbListe.ReadOnly = ReadOnly;
            }
        }

        private void CreateCheckZusammenfassung()
        {
            if (checkZusammenfassung != null)
            {
                return;
            }
            this.checkBoxItem = GetZusammenfassungsCheckBox();
            this.checkZusammenfassung = checkBoxItem.Control as GBCheckBox;
            // The null guard above keeps this handler from being subscribed twice.
            this.checkZusammenfassung.CheckStateChanged += new EventHandler(this.checkZusammenfassung_CheckStateChanged);
        }

        protected virtual LayoutControlItem GetZusammenfassungsCheckBox()
        {
            return null;
        }

        private void checkZusammenfassung_CheckStateChanged(object sender, EventArgs e)
        {
            OnAktualisieren();
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            // With the default GetSelectedTabPage returning null, or a page whose first item is no
            // GBControl, only the base changes are rejected.
            LayoutControlGroup group = GetSelectedTabPage();
            GBControl gbControl = FirstControlFrom(group) as GBControl;
            if (gbControl != null)
            {
                gbControl.RejectChanges();
            }
        }
    }
}
