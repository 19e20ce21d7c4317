/*
 * When DynamicSearchActive is set, the edit box keeps the typed search text and selects only the
 * rest of the item text, and getSearchText returns that stored search text directly.
 */
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class DynamicSearchComboBox : GBComboBox
{
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool DynamicSearchActive
	{
		get;
		set;
	}

	public override void SetEditText(string text)
	{
		if(DynamicSearchActive)
		{
			String plainText = text;

			if(search.Length != 0)
				text = search + "\t" + text;

			base.SetEditText(text);

			if(Text != plainText)
			{
				Text = plainText;
				int l = Text.Length;
				// The typed part stays unselected and the rest is selected: with search "Mü" and
				// text "Müller", l = 6 and s = 2, so "ller" is selected.
				int s = Math.Min(search.Length, l);
				SelectionStart = s;
				SelectionLength = l - s;
			}
		}
		else
			base.SetEditText(text);
	}

	protected override string getSearchText()
	{
		if(DynamicSearchActive)
			return search;
		return base.getSearchText();
	}
}
