/*
 * Base component for moving data between the program and Outlook folders; subclasses supply
 * Import, Export, Sync, Reset and the per-folder sync step. Init must run first, because it stores
 * the Outlook application, progress controller and parent form and opens the MAPI namespace that
 * every folder helper uses. The recursive sync walks the folder tree, calls the subclass for each
 * folder of the wanted item type and joins the returned texts. It then stores the folder IDs in
 * SyncIDs, which getItemCount later reads. Options are persisted through Settings and carry
 * display attributes plus a converter that lists the calendar folders of the running Outlook.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace VELVORA.GEObüro.IO
{
    public abstract class OutlookSync : Component, ISettings
    {
        #region Felder

        /// <summary>
        /// Holds the IDs of synchronised folders. This class only copies them into SyncIDs and
        /// never fills the list itself.
        /// </summary>
        protected List<string> folderIDs = new List<string>();
        /// <summary>
        /// An optional schema whose column MaxLength values cap text in setMaxTextLength; while it
        /// is null, no text is cut.
        /// </summary>
        protected DataTable spaltenTable;
        protected NameSpace outlookNamespace;
        protected Microsoft.Office.Interop.Outlook.Application outlook;
        protected IFortschrittsController fortschrittsController;
        protected Form parentForm;
        private OutlookSynchronizationOptions options;
        private string[] syncIDs = new string[0];
        #endregion

        [DefaultValue(null)]
        [Browsable(false)]
        public ILogger Logger { get; set; }

        #region Methoden

        public abstract int Import();
        public abstract int Export();
        public abstract string Sync();
        public abstract void Reset();

        #endregion

        public event EventHandler OptionsChanged;

        #region Eigenschaften
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OutlookSynchronizationOptions Options
        {
            get
            {
                // Options are created lazily, so readers such as WriteToLog always get an
                // instance, even after null was assigned.
                if (options == null)
                {
                    options = new OutlookSynchronizationOptions();
                }
                return options;
            }
            set
            {
                // Only a different instance raises OptionsChanged. Reassigning the same object, or
                // changing its properties in place, raises nothing.
                if (!ReferenceEquals(options, value))
                {
                    options = value;
                    if (OptionsChanged != null)
                    {
                        OptionsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public string[] SyncIDs
        {
            get { return syncIDs; }
            set { syncIDs = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public virtual object Settings
        {
            // Settings wraps Options in a one-element array. The setter ignores anything that is
            // not an object array whose first element is an options instance.
            get { return new object[] { Options }; }
            set
            {
                var settings = value as object[];
                if (settings != null && settings.Length > 0)
                {
                    if (settings[0] is OutlookSynchronizationOptions)
                    {
                        Options = (OutlookSynchronizationOptions)settings[0];
                    }
                }
            }
        }

        #endregion

        #region OutlookSync

        public void Init(Microsoft.Office.Interop.Outlook.Application outlook, IFortschrittsController fortschrittsController, Form parentForm)
        {
            this.parentForm = parentForm;
            this.outlook = outlook;
            this.fortschrittsController = fortschrittsController;
            // Every folder helper uses outlookNamespace, so calling them before Init fails with a
            // null reference.
            outlookNamespace = outlook.GetNamespace("MAPI");
        }

        #endregion

        #region Hilfsmethoden

        protected object getDBValue(string text)
        {
            // Null or empty text is stored as DBNull.Value; any other text is returned unchanged.
            if ((text != null) && (text.Length > 0))
            {
                return text;
            }
            return DBNull.Value;
        }

        protected object getValue(string text, string spaltenName)
        {
            return getValue(text, spaltenName, null);
        }

        protected object getValue(string text, string spaltenName, string defaultValue)
        {
            // Non-empty text is capped to the column length. Null or empty text becomes
            // defaultValue, which is null in the two-argument overload.
            if ((text != null) && (text.Length > 0))
            {
                text = setMaxTextLength(text, spaltenName);
            }
            else
            {
                text = defaultValue;
            }
            return text;
        }

        protected string setMaxTextLength(string text, string spaltenName)
        {
            // Example: a column with MaxLength 40 and a 55-character text keeps the first 40
            // characters.
            if (text != null
                && spaltenTable != null
                && text.Length > spaltenTable.Columns[spaltenName].MaxLength)
            {
                text = text.Substring(0, spaltenTable.Columns[spaltenName].MaxLength);
            }
            return text;
        }

        protected string getString(object o)
        {
            // Null and DBNull both come back as an empty string.
            if (o is DBNull || o == null)
            {
                return ("");
            }
            return o.ToString();
        }

        protected int getAllItemCount(OlItemType type)
        {
            Folders folders = outlookNamespace.Folders;
            return getAllItemCount(folders, type);
        }

        protected int getAllItemCount(Folders folders, OlItemType type)
        {
            int count = 0;
            // Post-item folders are skipped together with their subfolders. Every other folder
            // contributes its subfolders' counts and, if its default type matches, its own item
            // count.
            foreach (MAPIFolder folder in folders)
            {
                if (folder.DefaultItemType != OlItemType.olPostItem)
                {
                    count += getAllItemCount(folder.Folders, type);
                    if (folder.DefaultItemType == type)
                    {
                        count += folder.Items.Count;
                    }
                }
            }
            return count;
        }

        protected int getItemCount()
        {
            int count = 0;
            object missing = Type.Missing;
            // Counts items only in folders listed in SyncIDs, so the total follows the last sync
            // run; an empty SyncIDs gives 0.
            foreach (var syncID in SyncIDs)
            {
                MAPIFolder folder = outlookNamespace.GetFolderFromID(syncID, missing);
                count += folder.Items.Count;
            }
            return count;
        }

        protected bool removeOutlookItemProperty(ItemProperties properties, string name)
        {
            // Returns true when the property existed and was deleted, and false when the indexer
            // returned null.
            ItemProperty prop = properties[name];
            if (prop != null)
            {
                prop.Delete();
                return (true);
            }
            return (false);
        }

        protected string sync(Folders folders, OlItemType type)
        {
            // Deleted items are excluded by folder name, so any folder with that name, at any
            // level, is skipped along with its subtree.
            MAPIFolder deletedItems = outlookNamespace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            string result = string.Empty;
            foreach (MAPIFolder folder in folders)
            {
                if (folder.DefaultItemType != OlItemType.olPostItem
                    && folder.Name != deletedItems.Name)
                {
                    result += sync(folder.Folders, type);
                    if (folder.DefaultItemType == type)
                    {
                        result += this.sync(folder);
                    }
                }
            }
            // SyncIDs is assigned at every recursion level. The outermost call writes last, so
            // SyncIDs ends up holding folderIDs as it stands after the whole walk.
            SyncIDs = folderIDs.ToArray();
            return result;
        }

        protected abstract string sync(MAPIFolder folder);

        protected void WriteToLog(string action, string text)
        {
            // Logging needs both an assigned Logger and the OutlookSyncLog option.
            if (Logger != null && Options.OutlookSyncLog)
            {
                Logger.Write(action, text);
            }
        }

        public void SyncMessage(string aktualisiert)
        {
            // An empty result text is replaced by the localised no-changes message before the
            // dialog is shown; null is not replaced.
            if (aktualisiert == string.Empty)
            {
                aktualisiert = ml.ml_string(1780, "keine Änderungen gefunden");
            }
            MessageBox.Show(aktualisiert, ml.ml_string(1790, "Datenabgleich erfolgreich"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        /// <summary>
        /// Serializable user options. The ml attributes give localised names, categories and
        /// descriptions, and the converters control how the values are offered.
        /// </summary>
        [Serializable]
        [ml_DisplayName(5052, "Outlook - Einstellungen")]
        [ml_Description(5053, "Benutzereinstellungen, die Synchronisation mit Outlook betreffend")]
        public class OutlookSynchronizationOptions
        {
            private string outlookKalenderPfad = "";

            [ml_Category(488, "Optionen")]
            [ml_DisplayName(5054, "Pfad zum Outlook-Ordner")]
            [ml_Description(5055, "Gibt den Pfad zum Outlook - Kalender an.")]
            [DefaultValue("")]
            [TypeConverter(typeof(OutlookKalenderPfadTypeConverter))]
            public string OutlookKalenderPfad
            {
                get { return outlookKalenderPfad; }
                set { outlookKalenderPfad = value; }
            }

            [ml_DisplayName(5056, "Automatik")]
            [ml_Category(488, "Optionen")]
            [ml_Description(5057, "Wenn aktiv, dann wird beim Abgleich mit der Datenbank auch Outlook synchronisiert.")]
            [TypeConverter(typeof(AnAusConverter))]
            [DefaultValue(false)]
            public bool OutlookSyncAutomatik { get; set; }

            [ml_DisplayName(5058, "Logmeldungen")]
            [ml_Category(488, "Optionen")]
            [ml_Description(5059, "Wenn aktiv, wird beim synchronisieren ein Fenster mit Log-Informationen angezeigt.")]
            [TypeConverter(typeof(AnAusConverter))]
            [DefaultValue(false)]
            public bool OutlookSyncLog { get; set; }
        }

        /// <summary>
        /// Limits OutlookKalenderPfad to the folder paths of calendar folders found in the running
        /// Outlook.
        /// </summary>
        public class OutlookKalenderPfadTypeConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                var outlookCalenderPaths = new List<string>();
                // Any failure, such as Outlook not running, is swallowed and leaves the list empty
                // or only partly filled.
                try
                {
                    var outlook = Marshal.GetActiveObject("Outlook.Application") as Microsoft.Office.Interop.Outlook.Application;
                    NameSpace outlookNamespace = outlook.GetNamespace("MAPI");
                    AddOutlookCalendarItems(outlookNamespace.Folders, outlookCalenderPaths);
                }
                catch
                {
                }
                return new StandardValuesCollection(outlookCalenderPaths);
            }

            private void AddOutlookCalendarItems(Folders folders, List<string> outlookCalenderPaths)
            {
                // Follows the same walk as getAllItemCount, skipping post-item folders and their
                // subtrees. Subfolder paths are added before their parent's path.
                foreach (MAPIFolder folder in folders)
                {
                    if (folder.DefaultItemType != OlItemType.olPostItem)
                    {
                        AddOutlookCalendarItems(folder.Folders, outlookCalenderPaths);
                        if (folder.DefaultItemType == OlItemType.olAppointmentItem)
                        {
                            outlookCalenderPaths.Add(folder.FolderPath);
                        }
                    }
                }
            }
        }
    }
}
