/*
 * Adds two context-menu features to an order lookup editor: the default last-selections entry, and
 * a Kopieren submenu that copies one field of the selected order. Each submenu item carries in its
 * Tag either a property name, which is read by reflection, or a delegate that formats the value.
 * On a click, CopyToClipboard finds the editor behind the menu, loads the order by its integer ID
 * and adds the chosen text to the data object the initializer builds for that editor. That data
 * object then goes to the clipboard.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Forms.Editors.Configurators;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Editors
{
    internal class AuftragRepositoryBehaviors : IRepositoryItemBehaviors
    {
        /// <summary>
        /// Lazy, so the default behaviours and the repository are resolved only when first used.
        /// </summary>
        private readonly Lazy<DefaultRepositoryItemBehaviors> defaultRepositoryItemBehaviors;
        private readonly IClipboard clipboard;
        private readonly Lazy<IAuftragRepository> auftragRepository;

        public AuftragRepositoryBehaviors(
            Lazy<DefaultRepositoryItemBehaviors> defaultRepositoryItemBehaviors,
            IClipboard clipboard,
            Lazy<IAuftragRepository> auftragRepository)
        {
            this.auftragRepository = auftragRepository;
            this.defaultRepositoryItemBehaviors = defaultRepositoryItemBehaviors;
            this.clipboard = clipboard;
        }

        public void Add(RepositoryItem editor, string tabellenName, IRepositoryItemConfigurator configurator)
        {
            // Only the last-selections part of the default behaviours is reused; the copy entry
            // comes from the initializer below, built with this class's own submenu.
            defaultRepositoryItemBehaviors.Value.AddMenuItemForLetzte(editor, tabellenName, configurator);

            //Initializer sorgt für den Kopieren-Menüeintrag
            new LookUpEditContextMenuCopyPasteInitializer(editor, clipboard, CreateMenuItemForCopy);
        }

        /// <summary>
        /// Callback for the initializer: it receives the initializer's own copy item, renames it
        /// Anzeige and nests it as the first entry of Kopieren.
        /// </summary>
        private MenuItem CreateMenuItemForCopy(MenuItem menuItem)
        {
            // Hauptmenü "Kopieren"
            ContextMenuItem kopierenMenu = new ContextMenuItem("Kopieren")
                                               {
                                                   Icon = Icons16.Copy_16x16,
                                                   MenuItems = { menuItem }
                                               };
            menuItem.Text = "Anzeige";

            // die verschiedenen Einträge reihenfolge ist wichtig
            kopierenMenu.MenuItems.Add("Nummer", CopyToClipboard).Tag = "Nummer";
            // A delegate tag is used where the text is not a single property; for example, Nummer
            // 4711 with Abschnitt 2 copies "4711+2".
            kopierenMenu.MenuItems.Add("Nummer+Abschnitt", CopyToClipboard).Tag = new Func<GBAuftrag, string>(GetNummerUndAbschnitt);
            kopierenMenu.MenuItems.Add("Abschnittname", CopyToClipboard).Tag = "Abschnittname";
            kopierenMenu.MenuItems.Add("Projekt", CopyToClipboard).Tag = new Func<GBAuftrag, string>(GetProjekt);
            kopierenMenu.MenuItems.Add("ID", CopyToClipboard).Tag = "ID";
            kopierenMenu.MenuItems.Add("Auftragsart", CopyToClipboard).Tag = new Func<GBAuftrag, string>(GetAuftragsart);
            kopierenMenu.MenuItems.Add("Objekt", CopyToClipboard).Tag = "Objekt";
            kopierenMenu.MenuItems.Add("Betreff", CopyToClipboard).Tag = "Betreff";
            kopierenMenu.MenuItems.Add("Lage", CopyToClipboard).Tag = "Lage";
            kopierenMenu.MenuItems.Add("Bodenwert", CopyToClipboard).Tag = "Bodenwert";
            kopierenMenu.MenuItems.Add("Gebäudewert", CopyToClipboard).Tag = "Gebäudewert";
            kopierenMenu.MenuItems.Add("Normalherstellungskosten", CopyToClipboard).Tag = "Normalherstellungskosten";
            // The label and the property differ here: Datenverzeichnis copies the TechnikPfad
            // property.
            kopierenMenu.MenuItems.Add("Datenverzeichnis", CopyToClipboard).Tag = "TechnikPfad";
            kopierenMenu.MenuItems.Add("Rechtswert", CopyToClipboard).Tag = "Rechtswert";
            kopierenMenu.MenuItems.Add("Hochwert", CopyToClipboard).Tag = "Hochwert";

            return kopierenMenu;
        }

        private string GetNummerUndAbschnitt(GBAuftrag auftrag)
        {
            // Without an Abschnitt, only the number is copied.
            return auftrag.Abschnitt == null ? auftrag.Nummer : $"{auftrag.Nummer}+{auftrag.Abschnitt}";
        }

        private string GetProjekt(GBAuftrag auftrag)
        {
            // An order without a project copies an empty string.
            return auftrag.GBProjekt?.Name ?? string.Empty;
        }

        private string GetAuftragsart(GBAuftrag auftrag)
        {
            // Requires GBAuftragsart to be set on the order.
            return auftrag.GBAuftragsart.Name;
        }

        private void CopyToClipboard(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            LookUpEditBase edit = LookUpEditContextMenuCopyPasteInitializer.GetEditFrom(menuItem);
            CopyToClipboard(edit, menuItem);
        }

        private void CopyToClipboard(LookUpEditBase edit, MenuItem menuItem)
        {
            // Nothing is copied when the menu cannot be traced back to an editor, or when the edit
            // value is not an int, for example when the editor is empty.
            if (edit == null)
                return;

            int auftragID;
            if (edit.EditValue is int)
                auftragID = (int)edit.EditValue;
            else
                return;

            // The data object built by the initializer is reused, and the chosen text is added to
            // it in string format.
            DataObject dataObject = LookUpEditContextMenuCopyPasteInitializer.CreateDataObject(edit);
            GBAuftrag auftrag = auftragRepository.Value.Get(auftragID);

            string value;
            string texteintrag = menuItem.Tag as string;
            // The Tag type decides the path: a string is a property name, and anything else is
            // cast to the formatter delegate.
            if (texteintrag != null)
                value = GetValue(auftrag, texteintrag);
            else
                value = ((Func<GBAuftrag, string>)menuItem.Tag)(auftrag);

            AddToDataObject(dataObject, value);

            SetToClipboard(dataObject);
        }

        private void AddToDataObject(DataObject dataObject, string value)
        {
            dataObject.SetData(typeof(string), value);
        }

        private void SetToClipboard(DataObject dataObject)
        {
            clipboard.SetDataObject(dataObject, true);
        }

        private string GetValue(GBAuftrag auftrag, string spaltenName)
        {
            // Reads a property by name; for example, the tag "Bodenwert" copies auftrag.Bodenwert
            // as text. An unknown property or a null value yields null.
            return auftrag.GetType().GetProperty(spaltenName)?.GetValue(auftrag)?.ToString();
        }
    }
}
