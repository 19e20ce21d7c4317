/*
 * Extends the image combo box with an optional multi-select mode. In that mode the control,
 * registered as an application message filter, turns a Ctrl left-button release in the open list
 * into toggling the current item in a private selection list. SelectedValue then returns the
 * selected values as one comma-separated string with string values quoted. Assigning a string to
 * SelectedValue or Text reselects the listed values. Selected items are painted bold, the edit
 * text summarises the selection, and an ordinary selection change clears it.
 */
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

	public class MultiSelectComboBox : ImageCombobox, IMessageFilter
	{
        private bool multiselect = false;
        /// <summary>
        /// Null in the designer, where the constructor returns early.
        /// </summary>
        private List<ComboItem> selectedItems;
		
		[DefaultValue(false)]
        public bool Multiselect 
        { 
            get { return multiselect; }
            set 
            { 
                multiselect = value;
                if (DesignMode)
                {
                    return;
                }
                // Removing first keeps at most one registration; the control filters application
                // messages only while Multiselect is true.
                Application.RemoveMessageFilter(this);
                if (value)
                {
                    Application.AddMessageFilter(this);
                }
            }
        }

        public ComboItem[] SelectedItems 
        { 
            get 
            {
                return selectedItems?.ToArray();
            } 
        }
		
        public override object SelectedValue
		{
			get
			{
                if (DesignMode)
                {
                    return null;
                }
                if (Multiselect)
				{
					// Selected values 3 and "A" give "3,'A',", trimmed to "3,'A'"; with nothing
					// multi-selected, a single string value is still quoted.
					string s = "";
					if (selectedItems.Count > 0)
					{
						foreach (ComboItem cbi in selectedItems)
						{
							if(cbi.Wert is string)
							{
								s += "'" + cbi.Wert + "',";
							}
							else
							{
								s += cbi.Wert + ",";
							}
						}
						return s.Substring(0, s.Length-1);
					}
                    else
                    {
                        if (base.SelectedValue is string)
                        {
                            return "'" + base.SelectedValue + "'";
                        }
                        else
                        {
                            return base.SelectedValue;
                        }
                    }
				}
				else
				{
                    return base.SelectedValue;
				}
			}
			set
			{
                if (DesignMode)
                {
                    return;
                }
                if (Multiselect && value is string)
                {
                    // Double quotes are stripped and the string is split at commas. Each item
                    // whose Wert.ToString() is among the parts gets selected.
                    List<string> ids = new List<string>(( (string)value).Replace("\"", "").Split(",".ToCharArray()));
                    DeselectAll();
                    LoadAll();
                    foreach (ComboItem cbi in Items)
                    {
                        if (ids.Contains(cbi.Wert.ToString()))
                        {
                            SelectItem(cbi);
                        }
                    }
                }
                else
                {
                    base.SelectedValue = value;
                }
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
                if (DesignMode)
                {
                    return;
                }
                // Each comma-separated part has its single quotes removed and empty parts are
                // skipped. Only the first item with that value is added, and base.Text still gets
                // the raw string.
                if (Multiselect && value != null)
				{
					string[] split = value.Split(new char[] {','});

					DeselectAll();
					LoadAll();
					
					foreach(string s in split)
					{
						string wert = s.Replace("'", "");
						if(wert != "")
						{
							foreach (ComboItem cbi in Items)
							{
								if (cbi.Wert.ToString() == wert)
								{
									selectedItems.Add(cbi);
									break;
								}
							}
						}
					}
				}

				base.Text = value;
			}
		}

		public MultiSelectComboBox()
		{
            if (DesignMode)
            {
                return;
            }
            selectedItems = new List<ComboItem>();
			DropDownStyle = ComboBoxStyle.DropDown;
		}


        protected override void DestroyHandle()
        {
            if (!DesignMode)
            {
                Application.RemoveMessageFilter(this);
            }
            base.DestroyHandle();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Application.RemoveMessageFilter(this);
            }
        }
        
		private void SelectItem(ComboItem item)
		{
			this.selectedItems.Add(item);
		}

		private void DeselectItem(ComboItem item)
		{
			this.selectedItems.Remove(item);
		}

		private void DeselectAll()
		{
			this.selectedItems.Clear();
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
            if (DesignMode)
            {
                return;
            }

            if (Multiselect)
            {
				// Any selection change in multi-select mode discards the Ctrl-built selection.
				DeselectAll();
			}
		}

        public override void Requery()
        {
			if (Multiselect)
			{
				// Clearing the search text lets SetEditText show the selection summary instead of
				// a search.
				SearchText = "";
			}
            base.Requery();
        }

		protected override void OnKeyUp(KeyEventArgs e)
		{
            if (!DesignMode)
            {
                if (Multiselect && e.KeyData == Keys.ControlKey)
                {
					// Releasing Ctrl closes the list. A single toggled item is dropped, so the
					// multi-selection is kept only for two or more items.
					DroppedDown = false;
					if (selectedItems.Count == 1)
					{
						selectedItems.Clear();
                    }
                }
            }
			base.OnKeyUp(e);
        }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);

            if (DesignMode)
            {
                return;
            }

            if (Multiselect)
            {
				var cbi = (ComboItem)Items[e.Index];
				using Font f = new Font(e.Font, FontStyle.Bold);
				Rectangle r = new Rectangle(new Point(e.Bounds.Location.X + drawStringOffsetX, e.Bounds.Location.Y + drawStringOffsetY), new Size(e.Bounds.Size.Width - drawStringOffsetX, e.Bounds.Size.Height - drawStringOffsetY));

				string itemText = string.Empty;
				if (this.DisplayMember.Length > 0)
				{
					// DisplayMember is looked up by reflection on the item's type; without such a
					// property the text stays empty.
					PropertyInfo pi = cbi.GetType().GetProperty(DisplayMember);
					if (pi != null)
					{
						itemText = pi.GetValue(cbi,null).ToString();
					}
				}
				else
				{
					itemText = cbi.ToString();
				}

				// Only multi-selected items get a background and a bold label drawn over the base
				// rendering.
				if (selectedItems.Contains(cbi))
				{
					e.DrawBackground();
					e.Graphics.DrawString(itemText, f, Brushes.Black, r, stringFormat);
				}
			}
		}
		
		public override void SetEditText(string text)
		{
            if (Multiselect && !DesignMode)
            {
                // Applies only while no search is typed: two or more selected items give the
                // localized count text, one gives its name plus a space.
                if (SearchText == "")
                {
                    if (selectedItems.Count > 1)
                    {
                        text = string.Format(ml.ml_string(4700, "{0} Elemente gewählt"), selectedItems.Count);
                    }
                    else if (selectedItems.Count == 1)
                    {
                        text = selectedItems[0].Name + " ";
                    }
                }
            }
            base.SetEditText(text);
        }
		#region IMessageFilter Members

		public bool PreFilterMessage(ref Message m)
		{
            if (DesignMode)
            {
                return false;
            }
            // 0x202 is WM_LBUTTONUP: a left-button release with only Ctrl held while the list is
            // open toggles SelectedItem.
            if (Multiselect && DroppedDown && ModifierKeys == Keys.Control && m.Msg == 0x202)
			{
                ComboItem cbi = (ComboItem)SelectedItem;
				if (cbi != null && Items.Contains(cbi))
				{
					if (selectedItems.Contains(cbi))
					{
						DeselectItem(cbi);
					}
					else
					{
						SelectItem(cbi);
					}
					int i = Items.IndexOf(cbi);
					if (i > 0)
					{
						Items.Remove(cbi);
						Items.Insert(i, cbi);
					}
					OnSelectedValueChanged(EventArgs.Empty);
				}
				// Returning true consumes the message even when no item was toggled, so the combo
				// box never sees this button release.
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion
	}
}
