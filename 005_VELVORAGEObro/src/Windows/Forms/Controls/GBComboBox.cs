/*
 * Extends the tooltip combo box with a context menu that is built once in OnCreateControl and
 * refreshed on every Popup. The menu holds a "Zuletzt verwendet" history submenu, copy, paste and
 * an optional default-value item. OnLeave stores each newly chosen item with an int value in
 * GEObüroMain.History under Typ. menu_Popup lists only the stored entries that still exist, and
 * letzteClick maps the clicked text back to an entry and selects it. The class also forwards the
 * mouse wheel to the parent when the wheel is off, exposes DefaultValue through ISettings, and
 * offers a factory that picks a subclass from a type name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
/// <summary>
/// Fügt die Möglichkeit hinzu die zuletzt mit dieser
/// ComboBox verwendeten Werte per ShortcutMenu auszuwählen.
/// </summary>
public class GBComboBox : ItemToolTipComboBox, ISettings
{
	/// <summary>
	/// Win32 message IDs: copy and paste are sent to this control's own handle, and the wheel
	/// message is forwarded in WndProc.
	/// </summary>
	private const int WM_COPY = 0x0301;
	private const int WM_PASTE = 0x0302;
	private const int WM_MOUSEWHEEL = 0x020A;

	/// <summary>
	/// Values of the fixed entries a search puts before the loaded ones: the empty entry, &lt;kein&gt;
	/// (no object) and &lt;irgendein&gt; (any object). Loaded entries have positive IDs.
	/// </summary>
	public enum Kommando
	{
		NO_COMBO_ITEM = -3,
		NO_OBJECT = -2,
		ONE_OCCURRENCE = -1
	}

	/// <summary>ShortcutMenu-Eintrag für "Zuletzt verwendete"</summary>
	protected MenuItem menuItemZuletztVerwendet;

	/// <summary>
	/// Set to true in menu_Popup and back to false on the next selection change.
	/// </summary>
	protected bool contextMenuVisible = false;

	private MenuItem defaultValueItem;
	private MenuItem lineItem;

	/// <summary>
	/// Guards OnCreateControl so the menu items and the Popup handler are added only once per
	/// instance.
	/// </summary>
	private bool isCreateControl = false;
	/// <summary>
	/// Set by letzteClick so that the following OnSelectedIndexChanged resets _selectedValue to
	/// null.
	/// </summary>
	private bool menuClicked = false;

	[DefaultValue(false)]
	public bool EnableDefaultValueItem
	{
		get;
		set;
	}

	[DefaultValue(null)]
	public object DefaultValue
	{
		get;
		set;
	}

	[DefaultValue(false)]
	protected bool ContextMenuCopyDisabled
	{
		get;
		set;
	}

	[DefaultValue(false)]
	protected bool ContextMenuPasteDisabled
	{
		get;
		set;
	}

	[DefaultValue(false)]
	protected bool HideContextMenuCopy
	{
		get;
		set;
	}

	[DefaultValue(false)]
	protected bool HideContextMenuPaste
	{
		get;
		set;
	}

	[DefaultValue(false)]
	public bool HideContextMenuHistory
	{
		get;
		set;
	}

	[DefaultValue(true)]
	public override bool ShowColor
	{
		get
		{
			return base.ShowColor;
		}
		set
		{
			// At runtime, once settings are loaded, turning colour on only takes effect if
			// canShowColor allows it; otherwise the base value is left unchanged. Turning it off
			// always passes through.
			if(!DesignMode && GEObüroMain.GBEinstellungen != null && value)
			{
				if(canShowColor())
					base.ShowColor = true;
			}
			else
				base.ShowColor = value;
		}
	}

	private object lastselectedValue;

	public event EventHandler LetzteClicked;

	public GBComboBox()
	{
		EnableDefaultValueItem = false;

		if(DesignMode)
		{
			base.ShowColor = true;
			return;
		}

		ShowColor = true;
		DefaultValue = DBNull.Value;
		ActiveItemToolTip = true;
	}

	protected virtual bool canShowColor()
	{
		// Typ must equal one entry exactly: "Firma, Projekt" splits into "Firma", "" and
		// "Projekt", so the Typ != "" test keeps the empty piece from matching.
		ArrayList l = new ArrayList(GEObüroMain.GBEinstellungen.FarbeInCombo.Split(' ', ',', ';'));
		return Typ != "" && l.Contains(Typ);
	}

	protected override void OnCreateControl()
	{
		base.OnCreateControl();

		if(DesignMode)
			return;

		if(isCreateControl)
			return;

		// No menu is built when a ContextMenuStrip is assigned.
		if(ContextMenuStrip != null)
			return;

		isCreateControl = true;

		if(ContextMenu == null)
			ContextMenu = new ContextMenu();

		// Keep this order: menu_Popup finds copy and paste at one and two places after the history
		// item, so adding anything between them breaks it.
		menuItemZuletztVerwendet = new ContextMenuItem("Zuletzt verwendet")
		{
			Icon = Icons16.Recent_16x16
		};
		ContextMenu.MenuItems.Add(menuItemZuletztVerwendet);
		ContextMenuItem copy = new ContextMenuItem(ml.ml_string(934, "Kopieren"), Copy_Click)
		{
			Icon = Icons16.Copy_16x16
		};
		ContextMenu.MenuItems.Add(copy);
		ContextMenuItem paste = new ContextMenuItem(ml.ml_string(306, "Einfügen"), Paste_Click)
		{
			Icon = Icons16.Paste_16x16
		};
		ContextMenu.MenuItems.Add(paste);
		lineItem = ContextMenu.MenuItems.Add("-");
		defaultValueItem = new ContextMenuItem(ml.ml_string(1098, "Standard"), Standard_Click);
		ContextMenu.MenuItems.Add(defaultValueItem);

		ContextMenu.Popup += new EventHandler(menu_Popup);
	}

	/// <summary>Holt die Icon-Daten aus dem Formular (formKalender o.ä.)</summary>
	private Bitmap GetIconFromForm()
	{
		// The history entries use the owning form's icon; this needs a source control that sits on
		// a form with an icon.
		return menuItemZuletztVerwendet.GetContextMenu().SourceControl.FindForm().Icon.ToBitmap();
	}

	protected void menu_Popup(object sender, EventArgs e)
	{
		resetDefaultValueItem();

		contextMenuVisible = true;

		// Kopieren und Einfügen
		int i = ContextMenu.MenuItems.IndexOf(menuItemZuletztVerwendet);
		MenuItem mkopieren = ContextMenu.MenuItems[i + 1];
		MenuItem meinfuegen = ContextMenu.MenuItems[i + 2];

		// Copy is only enabled while text is selected.
		mkopieren.Enabled = SelectionLength > 0 && !ContextMenuCopyDisabled;
		mkopieren.Visible = !HideContextMenuCopy;

		meinfuegen.Enabled = !ReadOnly && !ContextMenuPasteDisabled;
		meinfuegen.Visible = !HideContextMenuPaste;

		menuItemZuletztVerwendet.MenuItems.Clear();

		menuItemZuletztVerwendet.Visible = !HideContextMenuHistory;

		if(menuItemZuletztVerwendet.Visible)
		{
			Bitmap icon = GetIconFromForm();

			// Historie anfügen
			GBComboBox g = ContextMenu.SourceControl as GBComboBox;
			// History is read under the Typ of the control that opened the menu.
			object[] objs = GEObüroMain.History.GetAll(g.Typ);

			// The history submenu is hidden for read-only boxes and for types without stored
			// history.
			if(ReadOnly || objs == null)
			{
				menuItemZuletztVerwendet.Visible = false;
				return;
			}

			// Without SQL, an entry is shown only if its value is among the loaded Items; with
			// SQL, the table is queried instead.
			if(!sqlActive)
			{
				foreach(ComboItem c1 in objs)
				{
					foreach(ComboItem c2 in Items)
					{
						if(c1.Wert.Equals(c2.Wert))
						{
							ContextMenuItem cm = new ContextMenuItem(GetName(c1.Name), g.letzteClick)
							{
								Icon = icon
							};
							// Inserting at 0 reverses the order: history [A, B, C] appears as C,
							// B, A.
							menuItemZuletztVerwendet.MenuItems.Add(0, cm);
							break;
						}
					}
				}
			}
			else
			{
				string ids = string.Empty;
				foreach(ComboItem c in objs)
				{
					// Only int IDs are collected, e.g. "3,7,12,"; the Substring below removes the
					// trailing comma.
					if(c.Wert is int)
						ids += c.Wert + ",";
				}
				if(ids.Length > 0)
				{
					string s = where;
					if(s != null && s.Length > 0)
						s += " and ";

					if(Filter != null && Filter.Length > 0)
						s += Filter + " and ";

					// The query runs only if table GB<Typ> exists and returns those of the listed
					// IDs that are still rows.
					string sql = "if exists (select * from sysobjects where name='GB" + g.Typ + "') " +
						"select ID from GB" + g.Typ + " where ID in (" + ids.Substring(0, ids.Length - 1) + ")";

					DataTable t = new DataTable();

					using(OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sql))
						da.Fill(t);

					foreach(ComboItem ci in objs)
					{
						foreach(DataRow r in t.Rows)
						{
							// Equals on boxed values matches only if the ID column's type equals
							// the type of the int in Wert.
							if(r[0].Equals(ci.Wert))
							{
								ContextMenuItem cm = new ContextMenuItem(GetName(ci.Name), g.letzteClick)
								{
									Icon = icon
								};
								menuItemZuletztVerwendet.MenuItems.Add(0, cm);
								break;
							}
						}
					}
				}
			}
		}
	}

	private string GetName(string text)
	{
		// Tabs become two spaces; letzteClick matches menu text through this same function, so
		// both sides must change together.
		return text.Replace("\t", "  ");
	}

	private void resetDefaultValueItem()
	{
		lineItem.Visible = EnableDefaultValueItem;
		defaultValueItem.Visible = EnableDefaultValueItem;
	}

	protected void OnLetzteClicked(EventArgs e)
	{
		if(LetzteClicked != null)
			LetzteClicked(this, e);
	}

	private void Standard_Click(object sender, EventArgs e)
	{
		// Takes the current selection as the default; ISettings.Settings returns it while the item
		// is enabled.
		DefaultValue = SelectedValue;
	}

	private void Copy_Click(object sender, EventArgs e)
	{
		// The message takes no parameters; only the window handle matters.
		APIsUser32.SendMessage(Handle, WM_COPY, IntPtr.Zero, IntPtr.Zero);
	}

	private void Paste_Click(object sender, EventArgs e)
	{
		APIsUser32.SendMessage(Handle, WM_PASTE, IntPtr.Zero, IntPtr.Zero);

		// After pasting, the search text is re-read from the edit box and the search is run again.
		if(autocompleteEnabled)
		{
			search = getSearchText();
			DoSearch();
		}
	}

	public static GBComboBox CreateComboBox(string typ, object id)
	{
		GBComboBox c = CreateComboBox(typ);
		// Only an int ID loads the list around that ID and selects it; any other id returns the
		// box unselected.
		if(id is int)
		{
			c.LoadComboList((object)id);
			c.SelectedValue = id;
		}
		return c;
	}

	public static GBComboBox CreateComboBox(string typ)
	{
		// typ must not be empty or all digits. Trailing digits are stripped before the '#':
		// "Projekt#2" becomes "Projekt", but "Projekt2#" becomes "Projekt2".
		while(char.IsDigit(typ[typ.Length - 1]))
			typ = typ.Substring(0, typ.Length - 1);

		typ = typ.TrimEnd('#');
		GBComboBox c = null;
		// E.g. "firma" resolves to GBComboBoxFirma by capitalising the first letter; a matching
		// type needs a public parameterless constructor.
		Type t = Type.GetType("VELVORA.GEObüro.Windows.Forms.Controls.GBComboBox" + typ.Substring(0, 1).ToUpper() +
			typ.Substring(1), false);

		if(typ != null)
		{
			// Fallbacks: GBComboBoxUniversal if typ occurs anywhere in FarbeInCombo, ignoring case
			// (unlike the exact match in canShowColor); otherwise TypComboBox.
			if(t != null)
				c = (GBComboBox)t.GetConstructor(new Type[] { }).Invoke(new object[] { });
			else if(GEObüroMain.GBEinstellungen.FarbeInCombo.ToLower().IndexOf(typ.ToLower()) > -1)
				c = new GBComboBoxUniversal(typ);
			else
				c = new TypComboBox(typ);
		}

		return c;
	}

	public void SetLastItem()
	{
		ComboItem c = GEObüroMain.History.GetLast(Typ) as ComboItem;
		if(c != null)
			SelectedValue = c.Wert;
	}

	protected void letzteClick(object o, EventArgs e)
	{
		MenuItem mi = o as MenuItem;

		// Entries are matched by display text, so the first entry whose text matches is chosen.
		foreach(ComboItem c in (object[])GEObüroMain.History.GetAll(Typ))
		{
			if(GetName(c.Name) == mi.Text)
			{
				// With SQL, the items are cleared, then the list is loaded around the chosen value
				// and its first row is selected.
				if(sqlActive)
					ClearItems(false);

				SelectedValue = c.Wert;

				if(sqlActive)
				{
					LoadComboList(SelectedValue);
					if(Items.Count >= 1)
						SelectedIndex = 0;
				}

				menuClicked = true;
				break;
			}
		}

		if(menuClicked)
			OnLetzteClicked(EventArgs.Empty);
	}

	protected override void OnLeave(EventArgs e)
	{
		// History is only extended when the value differs from the last recorded one and the
		// item's value is an int; a copy of the item is stored.
		if(SelectedItem != null && !SelectedValue.Equals(lastselectedValue))
		{
			ComboItem c = SelectedItem as ComboItem;
			if(c != null && c.Wert is int)
				GEObüroMain.History.Add(Typ, new ComboItem(c));

			lastselectedValue = SelectedValue;
		}

		base.OnLeave(e);
	}

	protected override void OnSelectedIndexChanged(EventArgs e)
	{
		contextMenuVisible = false;

		// The first selection becomes the baseline, so OnLeave records only later changes.
		if(lastselectedValue == null)
			lastselectedValue = SelectedValue;
		if(menuClicked)
			_selectedValue = null;
		menuClicked = false;

		base.OnSelectedIndexChanged(e);
	}
	protected override bool IsWheelActive()
	{
		return GEObüroMain.GBEinstellungen.MouseWheelActive && base.IsWheelActive();
	}

	protected override void WndProc(ref Message m)
	{
		// With the wheel off, the message goes to the parent and is not passed to the base
		// handler.
		if(!DesignMode && !IsWheelActive() && m.Msg == WM_MOUSEWHEEL)
		{
			APIsUser32.SendMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);
			return;
		}

		base.WndProc(ref m);
	}

	/// <summary>
	/// Reading yields DefaultValue only while the default item is enabled; writing null stores
	/// DBNull.Value, the same as the constructor.
	/// </summary>
	object ISettings.Settings
	{
		get
		{
			return (EnableDefaultValueItem) ? DefaultValue : null;
		}
		set
		{
			if(value != null)
				DefaultValue = value;
			else
				DefaultValue = DBNull.Value;
		}
	}
}
