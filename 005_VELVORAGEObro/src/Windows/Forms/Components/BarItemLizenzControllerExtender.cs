/*
 * Extends the license controller for DevExpress bar items with four designer properties: access
 * right name, navigator name, default ID and modal flag. The values are kept on a BarLizenzItem
 * per component; createItem supplies that subclass so the casts in the accessors hold. Each setter
 * gets or creates the item, stores its value and then calls removeItem. isDefaultItem treats an
 * item as default only when the base check passes and all four extra values equal those of
 * defaultItem.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	[ProvideProperty("ZugriffsrechtName", typeof(Component))]
	[ProvideProperty("NavigatorName", typeof(Component))]
	[ProvideProperty("DefaultID", typeof(Component))]
	[ProvideProperty("Modal", typeof(Component))]
	public class BarItemLizenzControllerExtender : LizenzControllerExtender
	{
		
		public override bool CanExtend(object extendee)
		{
			// Only these four bar item types receive the extra properties.
			return (extendee is BarButtonItem ||
				extendee is BarSubItem ||
				extendee is BarEditItem ||
				extendee is BarCheckItem);
		}

		public class BarLizenzItem : LizenzItem
		{
			public string ZugriffsrechtName;
			public string NavigatorName;
			public bool Modal;
			public string DefaultID;
		}

		private string getStringValue(string value)
		{
			// An empty string becomes null, so a value cleared in the designer matches
			// DefaultValue(null). Only SetNavigatorName uses this; the other string setters keep
			// an empty string apart from null.
			if (value != null && value.Length == 0)
				value = null;

			return value;
		}

		[DefaultValue(null)]
		[Category("Lizenz-Controller")]
		[Description("Name des Zugriffsrechts")]
		public string GetZugriffsrechtName(Component component)
		{
			return ((BarLizenzItem)GetLizenzItem(component)).ZugriffsrechtName;
		}

		public void SetZugriffsrechtName(Component component, string zugriffsrechtName)
		{
			((BarLizenzItem)getOrCreateLizenzItem(component)).ZugriffsrechtName = zugriffsrechtName;
			removeItem(component);
		}

		[DefaultValue(null)]
		[Category("Lizenz-Controller")]
		[Description("Name der NavigationsCombobox (ohne GBComboBox)")]
		public string GetNavigatorName(Component component)
		{
			return ((BarLizenzItem)GetLizenzItem(component)).NavigatorName;
		}

		public void SetNavigatorName(Component component, string navigatorName)
		{
			((BarLizenzItem)getOrCreateLizenzItem(component)).NavigatorName = getStringValue(navigatorName);
			removeItem(component);
		}

		[DefaultValue(false)]
		[Category("Lizenz-Controller")]
		public bool GetModal(Component component)
		{
			return ((BarLizenzItem)GetLizenzItem(component)).Modal;
		}

		public void SetModal(Component component, bool modal)
		{
			((BarLizenzItem)getOrCreateLizenzItem(component)).Modal = modal;
			removeItem(component);
		}

		[DefaultValue(null)]
		[Category("Lizenz-Controller")]
		public string GetDefaultID(Component component)
		{
			return ((BarLizenzItem)GetLizenzItem(component)).DefaultID;
		}

		public void SetDefaultID(Component component, string defaultID)
		{
			((BarLizenzItem)getOrCreateLizenzItem(component)).DefaultID = defaultID;
			removeItem(component);
		}

		protected override LizenzItem createItem()
		{
			return new BarLizenzItem();
		}

		protected override bool isDefaultItem(LizenzItem item)
		{
			// The base comparison is tried first; the extra fields are compared only when it
			// passes, and the strings are compared by value.
			bool result = base.isDefaultItem(item);

			if (result)
			{
				BarLizenzItem barItem = (BarLizenzItem)item;
				BarLizenzItem barDefaultItem = (BarLizenzItem)defaultItem;
				result =
				barItem.DefaultID == barDefaultItem.DefaultID &&
				barItem.Modal == barDefaultItem.Modal &&
				barItem.NavigatorName == barDefaultItem.NavigatorName &&
				barItem.ZugriffsrechtName == barDefaultItem.ZugriffsrechtName;
			}
			return result;
		}
	}
}
