using System.Linq;
using System.Windows.Input;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The menu of a form: the buttons of its ribbon that the screens show, hide or give their
    /// own commands, and a button for direct printing that all forms show or hide together.
    /// </summary>
    public class MenuManager
    {
        private readonly FormDetail form;
        private readonly RibbonControl ribbon;
        private readonly RibbonPageGroup groupObjekt;
        private readonly RibbonPageGroup groupDrucken;

        /// <summary>
        /// Whether the forms show the button for direct printing; the main window keeps it in its
        /// settings.
        /// </summary>
        public static bool ShowDokumentDruckenItem { get; set; }

        public readonly BarButtonItem barButtonItemNeu;
        public readonly BarButtonItem barButtonItemSpeichern;
        public readonly BarButtonItem barButtonItemLöschen;
        public readonly BarButtonItem barButtonItemAktualisieren;
        public readonly BarButtonItem barButtonItemVerschmelzen;
        public readonly BarButtonItem barButtonItemDokumentvorschau;
        public readonly BarButtonItem barButtonItemDokumentErzeugen;
        public readonly BarButtonItem barButtonItemDokumentDrucken;
        public readonly BarButtonItem barButtonItemVorwärts;
        public readonly BarButtonItem barButtonItemRückwärts;

        public MenuManager(FormDetail form, RibbonControl ribbon, RibbonPageGroup groupObjekt, RibbonPageGroup groupDrucken,
            BarButtonItem neu, BarButtonItem speichern, BarButtonItem löschen, BarButtonItem aktualisieren, BarButtonItem verschmelzen,
            BarButtonItem dokumentvorschau, BarButtonItem dokumentErzeugen, BarButtonItem vorwärts, BarButtonItem rückwärts)
        {
            this.form = form;
            this.ribbon = ribbon;
            this.groupObjekt = groupObjekt;
            this.groupDrucken = groupDrucken;
            barButtonItemNeu = neu;
            barButtonItemSpeichern = speichern;
            barButtonItemLöschen = löschen;
            barButtonItemAktualisieren = aktualisieren;
            barButtonItemVerschmelzen = verschmelzen;
            barButtonItemDokumentvorschau = dokumentvorschau;
            barButtonItemDokumentErzeugen = dokumentErzeugen;
            barButtonItemVorwärts = vorwärts;
            barButtonItemRückwärts = rückwärts;

            // The print button prints through the form's print command unless a screen gives it
            // its own.
            barButtonItemDokumentDrucken = new BarButtonItem(ribbon.Manager, "Drucken") { Name = "barButtonItemDokumentDrucken", Command = form.PrintCommand };
            groupDrucken.ItemLinks.Add(barButtonItemDokumentDrucken);
            VisibleDrucken = ShowDokumentDruckenItem;
        }

        public bool VisibleNew
        {
            get => IsVisible(barButtonItemNeu);
            set => SetVisible(barButtonItemNeu, value);
        }

        public bool VisibleDelete
        {
            get => IsVisible(barButtonItemLöschen);
            set => SetVisible(barButtonItemLöschen, value);
        }

        public bool VisibleDrucken
        {
            get => IsVisible(barButtonItemDokumentDrucken);
            set => SetVisible(barButtonItemDokumentDrucken, value);
        }

        /// <summary>
        /// The forms have no button for opening; screens that switch it off find nothing to hide.
        /// </summary>
        public bool VisibleÖffnen { get; set; }

        public bool Visible
        {
            get => ribbon.Visible;
            set => ribbon.Visible = value;
        }

        public void Hide()
        {
            Visible = false;
        }

        /// <summary>
        /// Hides the groups of the ribbon whose buttons are all hidden.
        /// </summary>
        public void HideGroupIfEmpty()
        {
            foreach (var group in ribbon.Pages.SelectMany(p => p.Groups))
            {
                group.Visible = group.ItemLinks.Any(l => IsVisible(l.Item));
            }
            ribbon.Refresh();
        }

        public void PerformDelete()
        {
            barButtonItemLöschen.PerformClick();
        }

        /// <summary>
        /// Adds a button to the document group that runs the command with the parameter.
        /// </summary>
        public BarButtonItem AddToDokumentPanel(string caption, ICommand command, object commandParameter)
        {
            var item = new BarButtonItem(ribbon.Manager, caption) { Command = command, CommandParameter = commandParameter };
            groupDrucken.ItemLinks.Add(item);
            ribbon.Refresh();
            return item;
        }

        /// <summary>
        /// Enables the buttons for the record the form shows: deleting needs a deletable record.
        /// </summary>
        public void Update()
        {
            if (barButtonItemLöschen.Command == null)
            {
                barButtonItemLöschen.Enabled = form.ObjektController?.IsDeletable() ?? false;
            }
            ribbon.Refresh();
        }

        private static bool IsVisible(BarItem item) => item.Visibility != BarItemVisibility.Never;

        private void SetVisible(BarItem item, bool visible)
        {
            item.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            ribbon.Refresh();
        }
    }
}
