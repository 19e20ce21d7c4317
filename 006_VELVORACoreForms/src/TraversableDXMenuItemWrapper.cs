/*
 * Builds a DevExpress menu while a file system tree is walked. Each file becomes a clickable item
 * captioned without its extension, and each directory becomes a submenu. The full path goes into
 * Tag, and the new item is appended to its parent when the parent is a submenu.
 */
using VELVORA.Core.Contracts;
using DevExpress.Utils.Menu;
using System.IO;

namespace VELVORA.Core.Forms {
    public class TraversableDXMenuItemWrapper : TraversableItemWrapper {
        public TraversableDXMenuItemWrapper(DXMenuItem item) {
            this.item = item;
        }

        public override void ClearChilds() {
            if (item is DXSubMenuItem subItem) {
                subItem.Items.Clear();
            }
        }

        public override TraversableItemWrapper CreateAndInitItem(TraversableItemWrapper parentItem, FileSystemInfo fileSystemInfo) {
            DXMenuItem newItem;

            if (fileSystemInfo is FileInfo) {
                newItem = new DXMenuItem {
                    Caption = fileSystemInfo.Name.Substring(0, fileSystemInfo.Name.LastIndexOf("."))
                };

                if (ClickEventHandler != null) {
                    newItem.Click += ClickEventHandler;
                }
            } else {
                newItem = new DXSubMenuItem {
                    Caption = fileSystemInfo.Name,
                };
            }

            newItem.Tag = fileSystemInfo.FullName;

            // parentItem must be a TraversableDXMenuItemWrapper; a parent that is a plain item
            // gets no child.
            if (((TraversableDXMenuItemWrapper)parentItem).item is DXSubMenuItem subItem) {
                subItem.Items.Add(newItem);
            }

            return new TraversableDXMenuItemWrapper(newItem);
        }

        private readonly DXMenuItem item;
    }
}
