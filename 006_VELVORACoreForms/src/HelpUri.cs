/*
 * Builds a relative help path for a control; GetUri is handed to HelpInitializer as a callback,
 * together with the form and a new HtmlHelpViewer. GetUri starts with ".htm" and first adds a
 * bookmark that depends on HelpLevel and the kind of control. It then walks up the parent chain,
 * prefixing help names and tab page texts, until it reaches the form, whose name becomes the
 * leading path element. RepairUri then settles the final shape, and CustomHelpUri subscribers may
 * replace the result last.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Helpers;
using DevExpress.XtraTab;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class HelpUri
    {
        public HelpUri(Form form)
        {
            this.HelpViewer = new HtmlHelpViewer();
            new HelpInitializer(HelpViewer, form, GetUri);
        }

        public FormHelpLevel HelpLevel = FormHelpLevel.TabPage;
        public static bool HelpDebug
        {
            get => HelpInitializer.HelpDebug;
            set => HelpInitializer.HelpDebug = value;
        }

        public event EventHandler<HelpUriEventArgs> CustomHelpUri;

        public HtmlHelpViewer HelpViewer { get; }

        // bei Name mit Form wollen wir Form weghaben
        private string removeFormFromName(string name)
        {
            var name_ = name;
            if (name_.EndsWith("Form"))
            {
                // Once the name ends in "Form", every occurrence of "Form" in it is removed, so
                // "CustomerForm" becomes "Customer".
                name_ = name_.Replace("Form", "");
            }
            return name_;
        }

        public string GetUri(Control control)
        {
            string formName = "index";
            var helpPath = ".htm";
            // At Control level the bookmark is the control's own name, without "Form".
            if (HelpLevel == FormHelpLevel.Control)
            {
                helpPath += "#" + removeFormFromName(control.Name);
            }
            else if (control.Parent != null && control.Parent is PropertyGrid)
            {
                var item = ((PropertyGrid)control.Parent).SelectedGridItem;
                // Climbs from the selected property up to its category, so the bookmark is the
                // category label; if no category is found, no bookmark is added.
                while (item != null && item.GridItemType != GridItemType.Category)
                {
                    item = item.Parent;
                }

                if (item != null)
                {
                    helpPath += "#" + item.Label;
                }
            }
            else if (control is DockPanel || (control.Parent != null && !(control.Parent is LayoutControl)))
            {
                var c = control;
                while (c.Parent != null)
                {
                    if (c is DockPanel)
                    {
                        helpPath += "#" + ((DockPanel)c).Text;
                        break;
                    }
                    c = c.Parent;
                }
            }

            var parent = control.Parent;
            // For tab controls the walk starts at the selected page, so that page's text can
            // become part of the path.
            if (control is TabControl)
            {
                parent = ((TabControl)control).SelectedTab;
            }
            else if (control is XtraTabControl)
            {
                parent = ((XtraTabControl)control).SelectedTabPage;
            }

            while (parent != null)
            {
                // wir gehen vor bis es zur Form geht,
                // ab da nehmen wir die Form als Element in der Uri
                // und hängen die tabpages oder tabbedgroups die auf dem weg gefunden werden davor
                if (parent is Form parentForm)
                {
                    // A non-empty OnlineHelpName overrides the name derived from the form.
                    if (parentForm is VELVORAForm velvoraForm && !string.IsNullOrEmpty(velvoraForm.OnlineHelpName))
                    {
                        formName = velvoraForm.OnlineHelpName;
                    }
                    else
                    {
                        var name = FormName.IdentName(parentForm);
                        formName = removeFormFromName(name);
                    }

                    helpPath = AddPathElementToUri(formName, helpPath);

                    break;
                }
                else if (parent is HelpInfo && ((HelpInfo)parent).HelpName != null)
                {
                    // HelpName is prefixed as a folder, for example "Stamm" plus ".htm" gives
                    // "Stamm\.htm".
                    helpPath = ((HelpInfo)parent).HelpName + "\\" + helpPath;
                }
                else if (IsFocusAufTabLayoutItem(control, parent))
                {
                    var group = ((LayoutControl)parent).FocusHelper.SelectedComponent as TabbedControlGroup;
                    if (group != null)
                    {
                        helpPath = AddPathElementToUri(group.SelectedTabPage.Text, helpPath);
                    }
                }
                else if (parent is TabPage || parent is XtraTabPage)
                {
                    // TabPageAsBookmark turns the page text into a bookmark. Any other level above
                    // zero prefixes it as a folder, and level zero ignores tab pages.
                    if (HelpLevel == FormHelpLevel.TabPageAsBookmark)
                    {
                        helpPath += "#" + parent.Text;
                    }
                    else if (HelpLevel > 0)
                    {
                        helpPath = AddPathElementToUri(parent.Text, helpPath);
                    }
                }
                // This is checked separately from the branches above, so a parent that is both a
                // tab page and an anchor adds both its folder and a bookmark.
                if (parent is IHelpAnchor && ((IHelpAnchor)parent).HelpAnchorName != null)
                {
                    helpPath += "#" + ((IHelpAnchor)parent).HelpAnchorName;
                }
                parent = parent.Parent;
            }

            helpPath = RepairUri(formName, helpPath);

            helpPath = OnCustomHelpUri(helpPath);

            return helpPath;
        }

        private string RepairUri(string form, string uri)
        {
            // Example with the form "Customer": "Customer\.htm" becomes "Customer.htm", which
            // contains no backslash, so it turns into "Customer\Customer.htm". With a tab page,
            // "Customer\Adressen\.htm" becomes "Customer\Adressen.htm" and keeps its backslash.
            // When no form is found, ".htm" becomes "\index.htm". The second Replace affects every
            // dot, including dots in bookmarks.
            uri = uri.Replace("\\.", ".");
            if (uri.IndexOf('\\') == -1) // keine Pfade
            {
                uri = uri.Replace(".", "\\" + form + ".");
            }
            // For example, "Adressen & Kontakte" becomes "Adressen__Kontakte".
            uri = uri.Replace(" ", "_").Replace("&", ""); //leerzeichen sind nicht im Pfad erlaubt
            return uri;
        }

        private string AddPathElementToUri(string form, string uri)
        {
            return form + "\\" + uri;
        }

        private bool IsFocusAufTabLayoutItem(Control control, Control parent)
        {
            // A FakeFocusContainer inside a LayoutControl is treated as focus on that layout's
            // selected tabbed group.
            return (parent is LayoutControl && control is FakeFocusContainer);
        }

        private string OnCustomHelpUri(string uri)
        {
            // All handlers share one args object, so the last handler that sets Uri decides the
            // result.
            if (CustomHelpUri != null)
            {
                HelpUriEventArgs e = new HelpUriEventArgs(uri);
                CustomHelpUri(this, e);
                uri = e.Uri;
            }
            return uri;
        }
    }
}
