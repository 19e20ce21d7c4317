/*
 * Keeps a list of named grid layouts and puts the chosen one on the grid. A layout is an XML
 * string: SaveLayout builds it from every settings item that can save, and RestoreLayout hands
 * each part back to the item of that name. Selecting, adding and importing end in the
 * SelectedItemName setter, and removing ends in ResetSelectedItemName; these raise the restore
 * events around RestoreLayout, and every store of a layout raises SavedSettings. The commands all
 * work on the shared Items list, and IsStandard checks in the commands and in renaming keep the
 * standard view apart.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// The named views ("Ansichten") of a grid: each item holds the layout of the grid under a
    /// name. Selecting an item puts its layout on the grid; the standard view always exists and
    /// can neither be removed nor renamed. With AutoSave the layout of the selected view is kept
    /// when another view is selected.
    /// </summary>
    public class GridControlSettingsController : INotifyPropertyChanged
    {
        public const string StandardName = "Standard";

        private readonly ISettingsItem[] settingsItems;
        private readonly IUserCommunicator userCommunicator;
        private string selectedItemName;
        private bool autoSave;

        public GridControlSettingsController(ISettingsItem[] settingsItems, IUserCommunicator userCommunicator)
        {
            this.settingsItems = settingsItems;
            this.userCommunicator = userCommunicator;

            AddItemCommand = new DefaultCommand(_ => AddItem());
            // Removing and renaming are refused while no view matches the selected name or the
            // standard view is selected, so the standard view stays in the list under its name.
            RemoveCommand = new DefaultCommand(_ => RemoveSelectedItem(), _ => SelectedItem != null && !IsStandard(selectedItemName));
            EditCommand = new DefaultCommand(_ => RenameSelectedItem(), _ => SelectedItem != null && !IsStandard(selectedItemName));
            SaveSettingsCommand = new DefaultCommand(_ => SaveSelectedItem(), _ => SelectedItem != null);
            ExportSettingsCommand = new DefaultCommand(_ => ExportSelectedItem(), _ => SelectedItem != null);
            ImportSettingsCommand = new DefaultCommand(_ => ImportItem());
            // Toggles through the property, whose setter raises PropertyChanged, so a bound toggle
            // follows the change.
            AutoSaveSettingsCommand = new DefaultCommand(_ => AutoSave = !AutoSave);
            // The command parameter is passed on as the sender of ShowOptions.
            ShowOptionsCommand = new DefaultCommand(sender => ShowOptions?.Invoke(sender));
        }

        /// <summary>
        /// Compares ordinally and case-sensitively, so "standard" or null is not the standard view.
        /// </summary>
        public static bool IsStandard(string name) => StandardName.Equals(name);

        public BindingList<GridControlSettings<string>> Items { get; } = new BindingList<GridControlSettings<string>>();

        public bool AutoSave
        {
            get => autoSave;
            set
            {
                autoSave = value;
                OnPropertyChanged(nameof(AutoSave));
            }
        }

        /// <summary>
        /// Selecting another view first keeps the layout of the current one when AutoSave is on,
        /// then puts the layout of the new one on the grid.
        /// </summary>
        public string SelectedItemName
        {
            get => selectedItemName;
            set
            {
                // Setting the same name again does nothing, so neither AutoSave nor a restore
                // runs; ResetSelectedItemName forces the restore.
                if (selectedItemName == value)
                {
                    return;
                }
                // AutoSave must run before the field changes, since it stores into the view that
                // the old name still selects.
                AutoSaveSettings();
                ResetSelectedItemName(value);
            }
        }

        /// <summary>
        /// The first item whose name equals the selected name exactly; null when none matches,
        /// which the commands' CanExecute checks and several methods test.
        /// </summary>
        private GridControlSettings<string> SelectedItem => Items.FirstOrDefault(i => i.Name == selectedItemName);

        public DefaultCommand AddItemCommand { get; }
        public DefaultCommand RemoveCommand { get; }
        public DefaultCommand EditCommand { get; }
        public DefaultCommand SaveSettingsCommand { get; }
        public DefaultCommand ExportSettingsCommand { get; }
        public DefaultCommand ImportSettingsCommand { get; }
        public DefaultCommand AutoSaveSettingsCommand { get; }
        public DefaultCommand ShowOptionsCommand { get; }

        public event Action<GridControlSettings<string>> ItemAdded;
        public event Action<GridControlSettings<string>> ItemRemoved;
        public event Action<string, string> ItemRenamed;
        public event Action<GridControlSettings<string>> RestoringSettings;
        public event Action<GridControlSettings<string>> RestoredSettings;
        /// <summary>
        /// After the current layout was stored in a view, so that the owner can add what it keeps with it.
        /// </summary>
        public event Action<GridControlSettings<string>> SavedSettings;
        public event Action<object> ShowOptions;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Selects the view of this name and puts its layout on the grid, also when it is
        /// selected already.
        /// </summary>
        public void ResetSelectedItemName(string name)
        {
            // The name is stored even when no item has it; then nothing is restored, but
            // PropertyChanged still reports the new name.
            selectedItemName = name;
            var item = SelectedItem;
            // A view without data leaves the grid as it is.
            if (item?.Data != null)
            {
                RestoringSettings?.Invoke(item);
                RestoreLayout(item.Data);
                RestoredSettings?.Invoke(item);
            }
            OnPropertyChanged(nameof(SelectedItemName));
        }

        /// <summary>
        /// Makes sure the standard view exists; a new one holds the current layout.
        /// </summary>
        public void AddOrUpdateStandardSettings()
        {
            var standard = Items.FirstOrDefault(i => IsStandard(i.Name));
            if (standard == null)
            {
                // A missing standard view gets the current grid layout and goes to the front of
                // the list.
                standard = new GridControlSettings<string> { Id = NextId(), Name = StandardName, Data = SaveLayout() };
                Items.Insert(0, standard);
                SavedSettings?.Invoke(standard);
            }
            else if (standard.Data == null)
            {
                // A standard view loaded without data is filled from the grid; one that has data
                // is left unchanged.
                standard.Data = SaveLayout();
                SavedSettings?.Invoke(standard);
            }
        }

        public void SetSettingItems(GridControlSettings<string>[] items)
        {
            Items.Clear();
            // Null gives an empty list; the selection is not changed and no layout is restored
            // here.
            foreach (var item in items ?? new GridControlSettings<string>[0])
            {
                Items.Add(item);
            }
        }

        /// <summary>
        /// Keeps the current layout in the selected view when AutoSave is on.
        /// </summary>
        public void AutoSaveSettings()
        {
            if (AutoSave)
            {
                SaveSelectedItem();
            }
        }

        private void SaveSelectedItem()
        {
            // Used both by the save command and by AutoSave; without a selected view nothing is
            // stored.
            var item = SelectedItem;
            if (item != null)
            {
                item.Data = SaveLayout();
                SavedSettings?.Invoke(item);
            }
        }

        private void AddItem()
        {
            var name = userCommunicator.Input("Neue Ansicht", "Name der Ansicht");
            // Cancelled, blank or already used names add nothing; the compare is exact, so "Test"
            // and "test" may both exist.
            if (string.IsNullOrWhiteSpace(name) || Items.Any(i => i.Name == name))
            {
                return;
            }
            var item = new GridControlSettings<string> { Id = NextId(), Name = name, Data = SaveLayout() };
            // SavedSettings runs before the item is in the list, so a handler sees the new view
            // before ItemAdded.
            SavedSettings?.Invoke(item);
            Items.Add(item);
            ItemAdded?.Invoke(item);
            // Going through the setter stores the previously selected view when AutoSave is on,
            // then restores the layout just saved in the new one.
            SelectedItemName = name;
        }

        private void RemoveSelectedItem()
        {
            var item = SelectedItem;
            Items.Remove(item);
            ItemRemoved?.Invoke(item);
            // The removed view no longer matches any item, so the reset selects the standard view
            // and puts its layout on the grid without an AutoSave step.
            ResetSelectedItemName(StandardName);
        }

        private void RenameSelectedItem()
        {
            var item = SelectedItem;
            // The current name is offered as the default; the command only runs when SelectedItem
            // is not null.
            var name = userCommunicator.Input("Ansicht umbenennen", "Name der Ansicht", item.Name);
            // Keeping the old name also ends here, since the item itself matches the Any test.
            if (string.IsNullOrWhiteSpace(name) || IsStandard(name) || Items.Any(i => i.Name == name))
            {
                return;
            }
            var oldName = item.Name;
            item.Name = name;
            // The field is set directly, not through the setter, so a rename neither saves nor
            // restores the grid layout.
            selectedItemName = name;
            ItemRenamed?.Invoke(oldName, name);
            OnPropertyChanged(nameof(SelectedItemName));
        }

        private void ExportSelectedItem()
        {
            // The suggested file name is the view name with .xml; a cancelled dialog returns null.
            var file = userCommunicator.AskForSaveFile(SelectedItem.Name + ".xml", "Ansichten|*.xml");
            if (file == null)
            {
                return;
            }
            using (var stream = File.Create(file))
            {
                // The whole item, Id and Name included, is written with XmlSerializer.
                new XmlSerializer(typeof(GridControlSettings<string>)).Serialize(stream, SelectedItem);
            }
        }

        private void ImportItem()
        {
            var file = userCommunicator.AskForOpenFile(filter: "Ansichten|*.xml");
            if (file == null)
            {
                return;
            }
            GridControlSettings<string> item;
            using (var stream = File.OpenRead(file))
            {
                item = (GridControlSettings<string>)new XmlSerializer(typeof(GridControlSettings<string>)).Deserialize(stream);
            }
            // A taken name gets " (Import)" appended until it is free: with A and A (Import)
            // present, an imported A becomes A (Import) (Import).
            while (Items.Any(i => i.Name == item.Name))
            {
                item.Name += " (Import)";
            }
            // The Id from the file is replaced by one above every Id in the list, so it cannot
            // clash with an existing one.
            item.Id = NextId();
            Items.Add(item);
            ItemAdded?.Invoke(item);
            SelectedItemName = item.Name;
        }

        /// <summary>
        /// One above the highest Id in the list, 1 for an empty list: Ids 1 and 3 give 4, so a
        /// removed Id comes back only if it was the highest.
        /// </summary>
        private int NextId() => Items.Count == 0 ? 1 : Items.Max(i => i.Id) + 1;

        /// <summary>
        /// The saved settings of every settings item of the grid, kept under their names.
        /// </summary>
        private string SaveLayout()
        {
            var root = new XElement("Ansicht");
            // Items that cannot save are left out, and so they keep their current settings on
            // restore.
            foreach (var item in settingsItems.Where(i => i.CanSaveSettings()))
            {
                // Each item becomes an Item element with its Name attribute; a SaveSettings result
                // that is not a string adds no text.
                root.Add(new XElement("Item", new XAttribute("Name", item.Name), item.SaveSettings() as string));
            }
            return root.ToString();
        }

        private void RestoreLayout(string data)
        {
            // ToDictionary throws when two elements share a Name or one has no Name attribute, and
            // XElement.Parse throws on data that is not XML.
            var stored = XElement.Parse(data).Elements("Item").ToDictionary(e => (string)e.Attribute("Name"), e => e.Value);
            foreach (var item in settingsItems)
            {
                // Items without a stored entry, such as ones added after the layout was saved,
                // keep their current settings.
                if (stored.TryGetValue(item.Name, out var layout))
                {
                    item.RestoreSettings(layout);
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
