/*
 * Adds an AutoOpen design-time property to BaseComboBox controls. Enabled combos are kept in a
 * list and get a double-click handler. It opens the MDI form for the combo's Typ with the selected
 * value as id, or "-1" when nothing is selected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	[ProvideProperty("AutoOpen", typeof(Core.Forms.Controls.BaseComboBox))]
	public class ComboboxAutoOpenExtender : System.ComponentModel.Component, IExtenderProvider
	{
		private ArrayList comboboxList = new ArrayList();

		#region Constructor

		public ComboboxAutoOpenExtender()
		{
		}

		#endregion

		#region IExtenderProvider

		bool IExtenderProvider.CanExtend(object extendee)
		{
			return (extendee is Core.Forms.Controls.BaseComboBox);
		}

		#endregion

		#region propertys

		[DefaultValue(false)]
		public bool GetAutoOpen(Core.Forms.Controls.BaseComboBox control)
		{
			return comboboxList.Contains(control);
		}

		public void SetAutoOpen(Core.Forms.Controls.BaseComboBox control, bool checkEnabled)
		{
			if (checkEnabled)
			{
				// The Contains check keeps a combo from being subscribed twice. Disabling removes
				// it, which is harmless when it was never added.
				if (!comboboxList.Contains(control))
				{
					comboboxList.Add(control);
					control.DoubleClick += control_DoubleClick;
				}
			}
			else
			{
				comboboxList.Remove(control);
				control.DoubleClick -= control_DoubleClick;
			}
		}
		#endregion

		#region Methods
		private void control_DoubleClick(object sender, System.EventArgs e)
		{
			Core.Forms.Controls.BaseComboBox cb = sender as Core.Forms.Controls.BaseComboBox;
			if (cb != null)
			{
				string id = string.Empty;
				if (cb.SelectedValue != null)
				{
					id = cb.SelectedValue.ToString();
				}
				else
				{
					id = "-1";
				}
                GEObüroMain.gbform.ShowMdiForm(cb.Typ, id);
			}
		}
		#endregion

	}
}
