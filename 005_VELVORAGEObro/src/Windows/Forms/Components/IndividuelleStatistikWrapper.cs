/*
 * Builds a sub-menu mirroring the folder tree under the configured statistics path, with one
 * submenu per folder and one button per .sql file. Rebuilds happen when the menu asks for its item
 * data, at most once every ten seconds and only when the statistics path exists. The flat list
 * from ReadDirectory puts each folder before its contents, so CreateBarItem can attach every item
 * to its parent folder's submenu. Clicking a file button opens a detail form and passes the file
 * to its controller as the select, at once or once the controller becomes ready.
 */
using System;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using System.Collections;
using System.IO;
using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class IndividuelleStatistikWrapper : BarSubItemWrapper
    {
        /// <summary>
        /// Starts at midnight today, so the first request after start-up rebuilds at once.
        /// </summary>
        private DateTime timestamp = DateTime.Today;
        /// <summary>
        /// Whether either statistics module is licensed; it enables or disables each created item.
        /// </summary>
        private bool bsstat;

        private const string zugriffsrechtNameIndividuelleStatistik = "Individuelle_Statistik";

        public IndividuelleStatistikWrapper(BarSubItem item)
            : base(item, new ArrayList(), VELVORA.GEObüro.Windows.Forms.GEObüroMain.Rechte.SqlScript)
        {
            if (!GEObüroMain.DesignTime)
            {
                BarSubItem.GetItemData += new EventHandler(BarSubItem_GetItemData);
            }
        }

        void BarSubItem_GetItemData(object sender, EventArgs e)
        {
            RebuildItems();
        }

        public override void RebuildItems()
        {
            if (!IsTimeForRebuild())
                return;

            if (!Directory.Exists(GEObüroMain.GBEinstellungen.Statistikpfad))
                return;

            LogWriter.Debug(Logger, this, (string)null, null, "RebuildItems");

            // Stamped before filling, so requests in the next ten seconds reuse the current items.
            SetTimeStamp();
            SetLizenziertesModul();

            FillList();

            base.RebuildItems();
        }

        private void SetLizenziertesModul()
        {
            bsstat = GEObüroMain.LizenzManager.Module.BSSTAT || GEObüroMain.LizenzManager.Module.BSSTATLT;
        }

        private bool IsTimeForRebuild()
        {
            // Example: a rebuild at 12:00:00 followed by a request at 12:00:05 is skipped, while
            // one at 12:00:11 rebuilds.
            return DateTime.Now.Subtract(timestamp).TotalSeconds > 10;
        }

        private void SetTimeStamp()
        {
            timestamp = DateTime.Now;
        }
        private void FillList()
        {
            ArrayList ls = (ArrayList)tagCollection;
            // Clears the inherited list in place, so it must be the ArrayList passed in the
            // constructor.
            ls.Clear();

            // Individuelle Statistiken scannen
            ReadDirectory(ls, GEObüroMain.GBEinstellungen.Statistikpfad);
        }

        private bool ReadDirectory(ArrayList list, string path)
        {
            string[] directories;
            try
            {
                directories = Directory.GetDirectories(path);
            }
            catch
            {
                // An unreadable folder contributes nothing below it and counts as having no files.
                return false;
            }
            Array.Sort(directories); //search sorted directories
            bool exitsFiles = false;
            foreach (string subdirectory in directories)
            {
                // The folder goes in before its contents, so its submenu exists when its children
                // are created.
                list.Add(subdirectory);
                if (ReadDirectory(list, subdirectory))
                    exitsFiles = true;
            }
            // Only files directly in this folder are added here. Sub-folder entries came from the
            // recursion above, so a folder's subfolders precede its own files.
            string[] files = Directory.GetFiles(path, "*.sql");
            Array.Sort(files); //search sorted files
            list.AddRange(files);
            // True when this folder or any folder below holds a .sql file; folders without any are
            // still listed.
            return files.Length > 0 ? true : exitsFiles;
        }

        protected override BarItem CreateBarItem(object o)
        {
            BarItem item = base.CreateBarItem(o);

            string path = (string)o;
            if (Directory.Exists(path))
            {
                item = new BarSubItem(GEObüroMain.gbform.barManager1, Path.GetFileName(path));
            }
            else
            {
                // Example: "C:\Stat\Umsatz.SQL" gives "Umsatz.SQL", then "Umsatz"; the extension
                // search ignores case.
                string caption = path.Substring(path.LastIndexOf("\\") + 1);

                caption = caption.Substring(0, caption.ToLower().IndexOf(".sql"));

                item = new BarButtonItem(GEObüroMain.gbform.barManager1, caption);
                item.Glyph = VELVORA.Ressource.Icons16.Chart_16x16;
                item.LargeGlyph = VELVORA.Ressource.Icons32.Chart_32x32;

                item.ItemClick += new ItemClickEventHandler(individuelleStatistik_ItemClick);
            }
            // Folders and files both get the licence state, and the module extender receives both
            // module flags.
            item.Enabled = bsstat;
            GEObüroMain.gbform.modulExtender.SetLizenz(item, LizenzControllerExtender.Modul.BSSTAT, LizenzControllerExtender.Modul.BSSTATLT);

            DirectoryInfo parentDirectory = Directory.GetParent(path);
            // An item whose parent folder already has a submenu is linked into it and initialised
            // here, and null is returned. Only items directly under the statistics path come back
            // to the caller.
            BarSubItem parentDirectoryItem = this.FindBarItem(parentDirectory.FullName) as BarSubItem;
            if (parentDirectoryItem != null)
            {
                parentDirectoryItem.ItemLinks.Add(item);
                base.InitBarItem(item, path);
                item = null;
            }

            return item;
        }

        /// <summary>
        /// The index is ignored; items are appended to the top sub-menu's links.
        /// </summary>
        protected override void AddItem(int index, BarItem item)
        {
            ((BarSubItem)BarSubItem).ItemLinks.Add(item);
        }

        private void individuelleStatistik_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The item's tag holds the full .sql path. A file deleted since the last rebuild is
            // silently skipped.
            string datei = (string)((TagIdent)e.Item.Tag).Tag;

            if (!File.Exists(datei))
                return;

            CreateIndividuelleStatistikForm(e, datei);
        }

        private void CreateIndividuelleStatistikForm(ItemClickEventArgs e, string datei)
        {
            FormDetail form = CreateIndividuelleStatistikForm(e);
            InitIndividuelleStatistikForm(datei, form);
        }

        private void InitIndividuelleStatistikForm(string datei, FormDetail form)
        {
            if (form == null)
                return;

            // If the controller is ready the select is set now; otherwise it is deferred until
            // ReadyForLoadingChanged fires.
            if (form.ObjektController.ReadyForLoading)
            {
                SetSelectOnForm(form, datei);
                return;
            }

            InitEventSelectOnForm(datei, form);
        }

        private void InitEventSelectOnForm(string datei, FormDetail form)
        {
            form.ObjektController.ReadyForLoadingChanged += (_, __) => SetSelectOnForm(form, datei);
        }

        private FormDetail CreateIndividuelleStatistikForm(ItemClickEventArgs e)
        {
            return FormDetail.CreateFormDetail(e.Item.Caption, null, null, zugriffsrechtNameIndividuelleStatistik, -1,
                false, e.Item.Id);
        }

        private void SetSelectOnForm(FormDetail f, string datei)
        {
            // The file path goes in as the second argument of SelectEventArgs, and the first stays
            // null.
            SelectEventArgs args = new SelectEventArgs((string)null, datei);
            f.ObjektController.SetSelect(args);
        }

        private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
