using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using VELVORA.Core.IO;

namespace VELVORA.Core.Forms
{
	/// <summary>
	/// Zusammenfassungsbeschreibung für TraversableItemExtender.
	/// </summary>
	[ProvideProperty("Traverse", typeof(Component))]
	public class TraversableItemExtender :
		Component,
		IExtenderProvider
	{
	    /// <summary>
	    /// Gets or sets the ClickEventHandler.
	    /// </summary>
	    [Browsable(false)]
	    public EventHandler ClickEventHandler { get; set; }

	    /// <summary>
	    /// Gets or stes the Directory-Path to create the Items.
	    /// </summary>
	    public string               Pfad { get; set; }

		/// <summary>
		/// A target is added only when it is absent and removed only when it is present, so the
		/// list never holds duplicates and Reload fills each entry once.
		/// </summary>
		public void SetTraverse (object target, bool value)
		{
			if (items.Contains (target))
			{
				if (!value)
				{
					items.Remove (target);
				}
			}
			else
			{
				if (value)
				{
					items.Add (target);
				}
			}
		}

		/// <summary>
		/// False matches the state of a target that is not in the list, so the designer writes only
		/// the entries set to true.
		/// </summary>
		[DefaultValue (false)]
		public bool GetTraverse (object target)
		{
			return (items.Contains (target));
		}

		/// <summary>
		/// Baut Untermenüs auf.
		/// </summary>
		public void Reload ()
		{
			// Setting Traverse on targets while this loop runs would change the list during
			// enumeration and throw.
			foreach (object o in items)
			{
				TraversableItemWrapper item = null;

				// The types are tested in this order. An object matching none of them is skipped
				// and its menu stays unchanged.
				var menu = o as MenuItem;
				if (menu != null)
				{
					item = new TraversableMenuItemWrapper(menu)
					{
						ClickEventHandler = ClickEventHandler
					};
				}
				else
				{
					var toolstrip = o as ToolStripMenuItem;
					if (toolstrip != null)
					{
						item = new TraversableToolStripMenuItemWrapper(toolstrip)
						{
							ClickEventHandler = ClickEventHandler
						};
					}
					else
					{
						var dx = o as DevExpress.Utils.Menu.DXMenuItem;
						if (dx != null)
						{
							item = new TraversableDXMenuItemWrapper(dx)
							{
								ClickEventHandler = ClickEventHandler
							};
						}
					}
				}
				if (item != null)
				{
					// Every registered entry is filled from the same Pfad, so all of them show the
					// same tree.
					CreateItems (item, Pfad);
				}
			}
		}

        private void CreateItems(TraversableItemWrapper item, string path)
        {
            var dirInfo = new DirectoryInfo(path);
            // When the folder does not exist, the entry's existing children are left untouched
            // rather than cleared.
            if (dirInfo.Exists)
            {
                //Altes Menü löschen
                item.ClearChilds();

                // The method group is bound to the root wrapper, so "this" inside
                // CreateAndInitItem is always the root. Every file entry at any depth therefore
                // gets the root's ClickEventHandler, even though the nested wrappers it returns
                // never have that property set.
                dirInfo.TraverseWithItem(item, item.CreateAndInitItem, "*.txt");
            }
        }

	    public bool CanExtend (object extendee)
		{
			return (extendee is MenuItem) || (extendee is ToolStripItem);
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der TraversableItemExtender-Klasse.
		/// </summary>
		public TraversableItemExtender ()
		{}

		/// <summary>
		/// This list holds the components whose Traverse property is true.
		/// </summary>
		private ArrayList items = new ArrayList ();
	}

    /// <summary>
    /// Wrapper über DX, WF und STP ToolstripMenuItem.
    /// </summary>
    public abstract class TraversableItemWrapper
    {
        /// <summary>
        /// Gets or sets the ClickEventHandler.
        /// </summary>
        public EventHandler ClickEventHandler { get; set; }

        /// <summary>
        /// Entfernt die untergeordneten Items.
        /// </summary>
        public abstract void ClearChilds ();

        /// <summary>
        /// Erzeugt ein neues Item, initialisiert es und fügt es dem übergeordneteten Item hinzu. 
        /// </summary>
        /// <param name="parentItem">Das übergeordnete Item des neuen Item.</param>
        /// <param name="fileSystemInfo">Die für das Item verwendeten Dateiinformationen.</param>
        /// <returns></returns>
        public abstract TraversableItemWrapper CreateAndInitItem (TraversableItemWrapper parentItem, FileSystemInfo fileSystemInfo);
    }

    /// <summary>
    /// Wrapper über ein <see cref="MenuItem">Menüeintrag</see>.
    /// </summary>
    public class TraversableMenuItemWrapper : TraversableItemWrapper
    {
        private readonly MenuItem item;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TraversableMenuItemWrapper"/>-Klasse.
        /// </summary>
        /// <param name="item">Der Item-Eintrag.</param>
        public TraversableMenuItemWrapper(MenuItem item)
        {
            this.item = item;
        }

        public override void ClearChilds()
        {
            item.MenuItems.Clear();
        }

        public override TraversableItemWrapper CreateAndInitItem(TraversableItemWrapper parentItem, FileSystemInfo fileSystemInfo)
        {
            var menuitem = new MenuItem();
            // The full path is kept in Tag so the shared click handler can tell, through the
            // sender, which file was chosen.
            menuitem.Tag = fileSystemInfo.FullName;
            menuitem.Text = fileSystemInfo.Name;
            // Only files are made clickable and lose their extension. Folders keep their full name
            // and only serve as submenus.
            if (fileSystemInfo is FileInfo)
            {
                //Dateiendung entfernen
                menuitem.Text = menuitem.Text.Substring(0, menuitem.Text.LastIndexOf("."));

                menuitem.Click += this.ClickEventHandler;
            }

            ((TraversableMenuItemWrapper)parentItem).item.MenuItems.Add(menuitem);

            return new TraversableMenuItemWrapper(menuitem);
        }
    }

    /// <summary>
    /// Wrapper über ein <see cref="ToolStripMenuItem">ToolStripMenuItem</see>.
    /// </summary>
    public class TraversableToolStripMenuItemWrapper : TraversableItemWrapper
    {
        private readonly ToolStripMenuItem item;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TraversableToolStripMenuItemWrapper"/>-Klasse.
        /// </summary>
        /// <param name="item">Der Item-Eintrag.</param>
        public TraversableToolStripMenuItemWrapper(ToolStripMenuItem item)
        {
            this.item = item;
        }

        public override void ClearChilds()
        {
            item.DropDownItems.Clear();
        }

        public override TraversableItemWrapper CreateAndInitItem(TraversableItemWrapper parentItem, FileSystemInfo fileSystemInfo)
        {
            var toolstripItem = new ToolStripMenuItem();
            toolstripItem.Tag = fileSystemInfo.FullName;
            toolstripItem.Text = fileSystemInfo.Name;
            if (fileSystemInfo is FileInfo)
            {
                //Dateiendung entfernen
                toolstripItem.Text = toolstripItem.Text.Substring(0, toolstripItem.Text.LastIndexOf("."));

                toolstripItem.Click += this.ClickEventHandler;
            }

            ((TraversableToolStripMenuItemWrapper)parentItem).item.DropDownItems.Add(toolstripItem);

            return new TraversableToolStripMenuItemWrapper(toolstripItem);
        }
    }

#if TRAVERSABLE_DX_WRAPPER_COPY // the copy in TraversableDXMenuItemWrapper.cs is built
    /// <summary>
    /// Wrapper über ein <see cref="DevExpress.Utils.Menu.DXMenuItem">DXMenuItem</see>.
    /// </summary>
    public class TraversableDXMenuItemWrapper : TraversableItemWrapper
    {
        private readonly DevExpress.Utils.Menu.DXMenuItem item;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TraversableDXMenuItemWrapper"/>-Klasse.
        /// </summary>
        /// <param name="item">Der Item-Eintrag.</param>
        public TraversableDXMenuItemWrapper(DevExpress.Utils.Menu.DXMenuItem item)
        {
            this.item = item;
        }

        public override void ClearChilds()
        {
            item.DropDownItems.Clear();
        }

        public override TraversableItemWrapper CreateAndInitItem(TraversableItemWrapper parentItem, FileSystemInfo fileSystemInfo)
        {
            var toolstripItem = new DevExpress.Utils.Menu.DXMenuItem();
            toolstripItem.Tag = fileSystemInfo.FullName;
            toolstripItem.Caption = fileSystemInfo.Name;
            if (fileSystemInfo is FileInfo)
            {
                //Dateiendung entfernen
                toolstripItem.Caption = toolstripItem.Caption.Substring(0, toolstripItem.Caption.LastIndexOf("."));


                toolstripItem.Click += this.ClickEventHandler;
            }

            ((TraversableDXMenuItemWrapper)parentItem).item.DropDownItems.Add(toolstripItem);

            return new TraversableDXMenuItemWrapper(toolstripItem);
        }
    }
#endif
}
