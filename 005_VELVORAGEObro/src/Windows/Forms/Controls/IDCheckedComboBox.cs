using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class IDCheckedComboBox : CheckedComboBox
	{
		/// <summary>
		/// Repräsentiert Text auf Basis der Checked Items.
		/// Format: {Text}
		/// </summary>
		public override string Text
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (IDNameItem item in listBox.CheckedItems)
				{
					sb.Append(item.TextBoxValue);
					sb.Append(" ");
				}
				if (sb.Length > 0) --sb.Length;
				return sb.ToString();
			}
			set
			{
				// The text is split on single spaces, so an item whose TextBoxValue itself
				// contains a space never matches and stays unchecked.
				string[] values = value.Split(" ".ToCharArray());
				for (int i = 0; i < listBox.Items.Count; ++i)
				{
					IDNameItem item = listBox.Items[i] as IDNameItem;
					bool check = false;
					for (int j = 0; j < values.Length; ++j)
					{
						if (item.TextBoxValue.Equals(values[j]))
						{
							check = true;
							break;
						}
					}
					listBox.SetItemChecked(i, check);
				}
				// The base text is set from the rebuilt getter, not from the incoming value, so
				// text that matches no item is dropped.
				base.Text = Text;
                OnValueChanged();
			}
		}
		/// <summary>
		/// Repräsentiert Wert auf Basis der Checked Items.
		/// Format: {ID1} {ID2} ...
		/// </summary>
		public override string Value
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (IDNameItem item in listBox.CheckedItems)
				{
					sb.Append(item.ID);
					sb.Append(" ");
				}
				if (sb.Length > 0) --sb.Length;
				return sb.ToString();
			}
			set
			{
				// Keys are compared as strings, so "01" does not check the item with ID 1; an
				// empty value unchecks every item.
				string[] values = value.Split(" ".ToCharArray());
				for (int i = 0; i < listBox.Items.Count; ++i)
				{
					IDNameItem item = listBox.Items[i] as IDNameItem;
					bool check = false;
					for (int j = 0; j < values.Length; ++j)
					{
						if (item.ID.ToString().Equals(values[j]))
						{
							check = true;
							break;
						}
					}
					listBox.SetItemChecked(i, check);
				}
				// Unlike the Text setter, the raw incoming value is stored, even if some keys
				// matched no item.
				base.Value = value;
			}
		}
		/// <summary>
		/// Gibt true wenn die Id (gefunden und) aktiviert ist, sonst false
		/// </summary>
		/// <param name="id">Id des Items</param>
		/// <returns>true|false</returns>
		public bool IsChecked(int id)
		{
			// Only checked items are searched, so an ID that exists but is unchecked also gives
			// false.
			foreach (object o in listBox.CheckedItems)
			{
				if (((IDNameItem)o).ID.Equals(id))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Pairs a numeric key with a display value; a null value shows as an empty string.
		/// </summary>
		protected class IDNameItem
		{
			public readonly int ID;
			public readonly object Wert;
			public IDNameItem(int id, object wert)
			{
				ID = id;
				Wert = wert;
			}
			/// <summary>
			/// Repräsentiert den Wert, der beim Setzen der Checked Items in der TextBox dargestellt wird.
			/// Standardwert ist ToString()
			/// </summary>
			public virtual string TextBoxValue => ToString();
			public override string ToString()
			{
				if (Wert != null)
				{
					return Wert.ToString();
				}
				return "";
			}
		}
	}
}
