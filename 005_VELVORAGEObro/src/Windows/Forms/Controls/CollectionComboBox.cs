/*
 * Fills the dropdown from an in-memory CollectionBase rather than from SQL. The constructor turns
 * sqlActive off, and setting Collection clears the items. When GetNextItems finds the list empty,
 * it refills it with defaultItems, if present, followed by one ComboItem per collection element,
 * named by that element's ToString.
 */
using VELVORA.Core.Forms.Controls;
using System.Collections;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class CollectionComboBox : GBComboBox
	{
		private CollectionBase collection;

		[
		Browsable(false)]
		[DefaultValue(null)]
		public CollectionBase Collection
		{
			get => collection;
			set
			{
				collection = value;
				ClearItems(false);
			}
		}
		
		public CollectionComboBox()
		{
			sqlActive = false;
		}

		protected override void GetNextItems()
		{
			base.GetNextItems();

			if (Items.Count == 0)
			{
				if (defaultItems != null)
				{
					Items.AddRange(defaultItems);
				}
				foreach (object o in collection)
				{
					ComboItem x = createComboItem(o);
					Items.Add(x);
				}
			}
		}

		private ComboItem createComboItem(object o)
		{
			return createComboItem(o.ToString(), o);
		}

		/// <summary>
		/// Virtual, so a subclass can pick another display name or item type for each element.
		/// </summary>
		protected virtual ComboItem createComboItem(string name, object wert)
		{
			return new ComboItem(name, wert);
		}
	}
}
