/*
 * Tree of Outlook folders with checkboxes, pruned to the branches that contain folders of one
 * chosen kind. ReloadItems builds the nodes recursively, and each node keeps its MAPIFolder in Tag
 * and gets an icon for its kind. OnAfterCheck passes a check change down to subfolders or up to
 * the folders that contain it. CheckedTypeFolders then collects the ticked folders of the chosen
 * kind. Set Type before ReloadItems, because both pruning and check handling compare against it.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace VELVORA.GEObüro
{
    public class OutlookTreeView : TreeView
    {
        /// <summary>
        /// Folder kind the tree is filtered for; it starts as Kontake, the enum's zero value.
        /// </summary>
        private FolderTypes type;
        private ImageList imageList;
        private IContainer components;
        /// <summary>
        /// True while OnAfterCheck changes other nodes, so the AfterCheck events those changes
        /// raise are ignored instead of spreading again.
        /// </summary>
        private bool check;

        public FolderTypes Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Refills the same shared list on every read, so a list obtained earlier is cleared and
        /// refilled by the next read.
        /// </summary>
        public List<MAPIFolder> CheckedTypeFolders
        {
            get
            {
                checkedFolders.Clear();
                foreach (TreeNode node in this.Nodes)
                {
                    getCheckedTypeFolders(node);
                }
                return checkedFolders;
            }
        }

        private Hashtable parents = new Hashtable();
        private List<MAPIFolder> checkedFolders = new List<MAPIFolder>();

        public OutlookTreeView()
        {
            InitializeComponent();
            addImage("folder.ico");
            addImage("kontakt.ico");
            addImage("kalender.ico");
        }

        /// <summary>
        /// Loads an icon embedded under the Bitmaps resource prefix at the image list's 16x16 size
        /// and keys it by file name, which is the key getTypeImage returns. A missing resource is
        /// skipped.
        /// </summary>
        private void addImage(string iconFile)
        {
            Stream stream = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("VELVORA.GEObüro.Bitmaps." + iconFile);
            if (stream != null)
            {
                Icon icon = new Icon(stream, this.ImageList.ImageSize);
                this.ImageList.Images.Add(iconFile, icon);
            }
        }

        /// <summary>
        /// Post-order walk: children first, then the node itself, whose folder is added when it is
        /// ticked and of the filtered kind.
        /// </summary>
        public void getCheckedTypeFolders(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                getCheckedTypeFolders(child);
            }
            MAPIFolder folder = (MAPIFolder)node.Tag;
            if (GetFolderType(folder) == type && node.Checked)
            {
                checkedFolders.Add(folder);
            }
        }

        /// <summary>
        /// Only appointment and contact folders get their own kind; every other default item type
        /// falls into Andere.
        /// </summary>
        public FolderTypes GetFolderType(MAPIFolder folder)
        {
            FolderTypes folderType;
            switch (folder.DefaultItemType)
            {
                case OlItemType.olAppointmentItem:
                    folderType = FolderTypes.Termine;
                    break;
                case OlItemType.olContactItem:
                    folderType = FolderTypes.Kontake;
                    break;
                default:
                    folderType = FolderTypes.Andere;
                    break;
            }
            return folderType;
        }

        private string getTypeImage(FolderTypes type)
        {
            string image = string.Empty;
            switch (type)
            {
                case FolderTypes.Kontake:
                    image = "kontakt.ico";
                    break;
                case FolderTypes.Termine:
                    image = "kalender.ico";
                    break;
                default:
                    image = "folder.ico";
                    break;
            }
            return image;
        }

        public void ReloadItems(Folders rootFolders)
        {
            this.Nodes.Clear();
            parents.Clear();
            foreach (MAPIFolder folder in rootFolders)
            {
                TreeNode node = getItems(folder);
                if (node != null)
                {
                    this.Nodes.Add(node);
                }
            }
            this.ExpandAll();
        }

        private TreeNode getItems(MAPIFolder folder)
        {
            MAPIFolder deletedItems = folder.Application.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            TreeNode node = new TreeNode(folder.Name);
            node.Tag = folder;
            // Post folders are not descended into, so their subfolders never appear in the tree.
            if (folder.DefaultItemType != OlItemType.olPostItem)
            {
                foreach (MAPIFolder subFolder in folder.Folders)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // A folder whose name matches the Deleted Items folder keeps its node, but its
                    // subfolders are not visited.
                    if (folder.Name != deletedItems.Name)
                    {
                        TreeNode subNode = getItems(subFolder);
                        if (subNode != null)
                        {
                            node.Nodes.Add(subNode);
                        }
                    }
                }
            }
            FolderTypes folderType = GetFolderType(folder);
            // A folder of another kind survives only as a container for kept subfolders. With Type
            // = Kontake, a mail folder with no contact folders below it returns null, while an
            // inbox holding a contacts subfolder stays, shown with the plain folder icon.
            if (folderType != type && node.Nodes.Count == 0)
            {
                return null;
            }
            node.ImageKey = getTypeImage(folderType);
            return node;
        }

        /// <summary>
        /// Sets the state on all descendants first and then on the node, writing Checked only where
        /// it differs.
        /// </summary>
        private void checkRecursiveDown(TreeNode node, bool checkState)
        {
            if (node.Nodes.Count != 0)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    checkRecursiveDown(child, checkState);
                }
            }
            if (node.Checked != checkState)
            {
                node.Checked = checkState;
            }
        }

        /// <summary>
        /// Recurses to the root first. On the way back it unchecks each ancestor whose own kind
        /// differs from Type, while ancestors of the filtered kind keep their tick. The starting
        /// node is unchecked when uncheck is true.
        /// </summary>
        private void uncheckRecursiveUp(TreeNode node, bool uncheck)
        {
            if (node.Parent != null)
            {
                bool uncheckParent;
                if (GetFolderType((MAPIFolder)node.Parent.Tag) == type)
                {
                    uncheckParent = false;
                }
                else
                {
                    uncheckParent = true;
                }
                uncheckRecursiveUp(node.Parent, uncheckParent);
            }
            if (node.Checked & uncheck)
            {
                node.Checked = false;
            }
        }

        /// <summary>
        /// Ticking a folder of another kind ticks its whole subtree, and unticking one unticks the
        /// subtree. Unticking a folder of the filtered kind unticks the containing folders of other
        /// kinds above it.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!check)
            {
                MAPIFolder folder = (MAPIFolder)e.Node.Tag;
                FolderTypes folderType = GetFolderType(folder);
                if (e.Node.Checked)
                {
                    if (folderType != type)
                    {
                        // Set before any programmatic change, because each Checked assignment
                        // raises AfterCheck again.
                        check = true;
                        checkRecursiveDown(e.Node, true);
                    }
                }
                else if (folderType == type)
                {
                    check = true;
                    uncheckRecursiveUp(e.Node, true);
                }
                else
                {
                    check = true;
                    checkRecursiveDown(e.Node, false);
                }
                check = false;
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            this.imageList.ColorDepth = ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new Size(16, 16);
            this.imageList.TransparentColor = Color.FromArgb(0, 255, 255);
            this.CheckBoxes = true;
            this.ImageIndex = 0;
            this.ImageList = this.imageList;
            this.LineColor = Color.Black;
            this.SelectedImageIndex = 0;
            this.ResumeLayout(false);
        }

        public enum FolderTypes
        {
            Kontake = 0,
            Termine = 1,
            Andere = 2,
        }
    }
}
