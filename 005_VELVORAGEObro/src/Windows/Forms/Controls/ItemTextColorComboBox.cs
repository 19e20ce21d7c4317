/*
 * Colours combo entries and the edit text from two values read per row: a parent ID and an
 * archived flag. TextColorComboItem reads both by column name. OnSelectedIndexChanged and
 * getItemBrush apply the same priority: archived sub item first, then archived, then sub item,
 * else default.
 */
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using static System.Windows.Forms.LinkLabel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class ItemTextColorComboBox : DynamicSearchComboBox
	{
		/// <summary>
		/// Each colour has a brush of the same name, so change the pairs together.
		/// </summary>
		public class ItemTextColor
		{
			public Color ArchiviertColor => Color.Blue;

			public Color UnterItemColor => Color.Red;

			public Color ArchivierteUnterItemColor => Color.Purple;

			public Color DefaultColor => Color.Black;

			public Brush ArchiviertBrush => System.Drawing.Brushes.Blue;

			public Brush UnterItemBrush => Brushes.Red;

			public Brush ArchivierteUnterItemBrush => Brushes.Purple;

			public Brush DefaultBrush => Brushes.Black;
		}

		[Serializable]
		public class TextColorComboItem : ColorComboBox.ColorComboItem
		{
			private int übergeordneteID = -1;

			public int ÜbergeordneteID => übergeordneteID;

			private bool archiviert;

			public bool Archiviert => archiviert;

			public TextColorComboItem(OleDbDataReader dr) : base(dr)
			{
				// Each column is read in its own try, so a missing column or a wrong type leaves
				// -1 or false; a DBNull archiviert also leaves false.
				object o;
				try
				{
					o = dr["übergeordneteID"];
					if (o is int)
					{
						übergeordneteID = (int)o;
					}
				}
				catch
				{
				}
				try
				{
					o = dr["archiviert"];
					archiviert = (bool)o;
				}
				catch
				{
				}
			}
		}

		private ItemTextColor itemTextColor = new ItemTextColor();

		public ItemTextColorComboBox()
		{
			// Registers the item class that is created for each row; subclasses replace it.
			base.comboItemClass = typeof(TextColorComboItem);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (Designer.DesignMode)
			{
				return;
			}
			if (base.SelectedItem is TextColorComboItem textColorComboItem)
			{
				// An ÜbergeordneteID above -1 marks a sub item.
				if (textColorComboItem.ÜbergeordneteID > -1 && textColorComboItem.Archiviert)
				{
					base.ForeColor = itemTextColor.ArchivierteUnterItemColor;
					return;
				}
				if (textColorComboItem.Archiviert)
				{
					base.ForeColor = itemTextColor.ArchiviertColor;
					return;
				}
				if (textColorComboItem.ÜbergeordneteID > -1)
				{
					base.ForeColor = itemTextColor.UnterItemColor;
					return;
				}
				base.ForeColor = itemTextColor.DefaultColor;
			}
			else
			{
				base.ForeColor = itemTextColor.DefaultColor;
			}
		}

		public override Brush getItemBrush(object item)
		{
			Brush itemBrush = base.getItemBrush(item);
			if (item is TextColorComboItem textColorComboItem)
			{
				if (textColorComboItem.ÜbergeordneteID > -1 && textColorComboItem.Archiviert)
				{
					itemBrush = itemTextColor.ArchivierteUnterItemBrush;
				}
				else if (textColorComboItem.Archiviert)
				{
					itemBrush = itemTextColor.ArchiviertBrush;
				}
				else if (textColorComboItem.ÜbergeordneteID > -1)
				{
					itemBrush = itemTextColor.UnterItemBrush;
				}
				else
				{
					itemBrush = itemTextColor.DefaultBrush;
				}
			}
			else
			{
				// Items that are not TextColorComboItem keep the base brush, but the edit text
				// colour is reset to the default as a side effect.
				base.ForeColor = itemTextColor.DefaultColor;
			}
			return itemBrush;
		}
	}
}
