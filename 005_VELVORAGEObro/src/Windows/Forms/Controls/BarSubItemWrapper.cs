/*
 * Keeps a submenu's dynamic entries in step with a tag collection. Each element maps to a bar item
 * whose TagIdent names this submenu. Init first creates the standard items, which fixes the
 * insertion offset, then rebuilds, and then listens for configuration changes to rebuild again.
 * Subclasses supply CreateBarItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Forms.Components;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class BarSubItemWrapper : BarItemWrapper
	{
		public BarSubItem BarSubItem { get { return (BarSubItem)BarItem; } }


		public override object Settings
		{
			get {return base.Settings;} 
			set
			{
				// Items are rebuilt before the base setter runs, so it sees the current items.
				RebuildItems();
				base.Settings = value;
			}
		}
		/// <summary>
		/// This is the number of links the standard items occupy. Dynamic items are inserted after
		/// them.
		/// </summary>
		protected int offset = 0;
		protected ICollection tagCollection = null;
		/// <summary>
		/// Items in this list are never removed by RebuildItems.
		/// </summary>
		protected List<BarItem> defaultItems = new List<BarItem>();

		public BarSubItemWrapper(BarSubItem subItem, ICollection tagCollection, int groupIndex) : base(subItem, GBForm.GEObüroParameter, GEObüroMain.gbform.barItemExtender, groupIndex)
		{
			this.tagCollection = tagCollection;
		}

		public override void Init()
		{
			GEObüroMain.gbform.barManager1.BeginInit();
			try
			{
				CreateStandardItems();
			} 
			finally
			{
				GEObüroMain.gbform.barManager1.EndInit();
				GEObüroMain.gbform.barManager1.ForceInitialize();
			}
			RebuildItems();

			base.Init ();

			GEObüroMain.gbform.KonfigurationsAenderung += gbform_KonfigurationsAenderung;
		}

		void gbform_KonfigurationsAenderung(VELVORA.GEObüro.Parameter.Konfiguration[] einstellungen)
		{
			RebuildItems();
		}

		public virtual void CreateStandardItems()
		{
			offset = BarSubItem.LinksPersistInfo.Count;
		}

		public virtual void RebuildItems()
		{
			RebuildItems(tagCollection);
		}
		protected void RebuildItems(ICollection tagCollection)
		{
            if (GEObüroMain.DesignTime)
            {
                return;
            }
			// Tags start as all wanted values. The remove pass strikes out each value that already
			// has an item, so only missing ones remain. Example: the collection is A, B, C and the
			// items are A and D. D is removed, and B and C are created at offset and offset+1.
			ArrayList tags = new ArrayList();
			foreach (object o in tagCollection)
				tags.Add(GetTagValue(o));

			GEObüroMain.gbform.barManager1.BeginUpdate();
			try
			{
				//Remove
				for (int i = 0; i < GEObüroMain.gbform.barManager1.Items.Count; i++)
				{
					BarItem bi = GEObüroMain.gbform.barManager1.Items[i];
					// Only items tagged for this submenu, with Ident equal to its name, are
					// considered.
					if (bi.Tag is TagIdent && !defaultItems.Contains(bi) && ((TagIdent)bi.Tag).Ident.Equals(BarItem.Name))
					{
						if (tags.Contains(bi.Tag))
							tags.Remove(bi.Tag);
						else
						{
							// The tag is dropped from the extender's hash before the item leaves
							// the manager. The i-- compensates for the shift in the list.
							BarItemExtender.TagIDHash.Remove(bi.Tag);

							bi.Links.Clear();
							GEObüroMain.gbform.barManager1.Items.Remove(bi);
							i--;
						}
					}
				}

				//Insert
				IEnumerator enu = tagCollection.GetEnumerator();
				// The position is the offset plus the number of items inserted so far. Kept items
				// do not advance it.
				int index = 0;
				while (enu.MoveNext())
				{
					object o = enu.Current;
					if (tags.Contains(GetTagValue(o)))
					{
						BarItem bi = FindBarItem(o);
						// An item already carrying this tag anywhere in the bar manager is not
						// created again.
						if (bi == null)
						{
							bi = CreateBarItem(o);
							if (bi != null)
							{
								InitBarItem(bi, o);
								AddItem(index+offset, bi);
								index++;
							}
						}
					}
				}
			}
			finally
			{
				GEObüroMain.gbform.barManager1.EndUpdate();
			}
		}

		protected virtual void AddItem(int index, BarItem item)
		{
			BarSubItem.ItemLinks.Insert(index, item);
		}

		///<summary>
		/// Find the BarItem represing the tag
		///</summary>
		protected virtual BarItem FindBarItem(object tag)
		{
			// The argument is converted with GetTagValue and matched against every manager item,
			// whatever submenu it belongs to. The first match wins.
			tag = GetTagValue(tag);
			BarItem res = null;
			foreach (BarItem bi in GEObüroMain.gbform.barManager1.Items)
			{
				if (bi.Tag != null)
				{
					if (bi.Tag.Equals(tag))
					{
						res = bi;
						break;
					}
				}
			}
			return res;
		}

		protected virtual BarItem CreateBarItem(object o)
		{
			// The base creates nothing, so without an override no dynamic entries appear.
			return null;
		}
	}
}
