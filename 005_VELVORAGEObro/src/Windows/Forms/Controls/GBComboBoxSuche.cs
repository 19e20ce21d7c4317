/*
 * Selects a search object from the settings instead of SQL. Requery lists each configured object
 * that the user's rights do not exclude and keeps the typed text. The static Changed flag is
 * shared by all instances, so setting it makes the next drop-down of any instance requery.
 */
using System;
using System.Windows.Forms;
using static VELVORA.GEObüro.Parameter;


namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBComboBoxSuche : GBComboBox
{
	public static bool Changed = false;
	public GBComboBoxSuche()
	{
		if(DesignMode)
			return;

		Typ = "Suche";
		sqlActive = false;
		allowClearItems = false;
		Requery();
	}
	protected override void OnDropDown(EventArgs e)
	{
		if(Changed)
			Requery();
		base.OnDropDown(e);
	}
	public override void Requery()
	{
		base.Requery();
		string old = Text;
		// Selection and items are cleared before the refill, and the old text is put back
		// afterwards.
		SelectedIndex = -1;
		ClearItems(true);

		GEObüroEinstellungen.SuchObjekt[] arr1 = GEObüroMain.GBEinstellungen.Suchobjekte;
		GEObüroEinstellungen.SuchObjekt[] arr2 = GEObüroMain.meineRechte.Ausgeschlossene_Suchobjekte;
		for(int i = 0; i < arr1.Length; i++)
		{
			if(isSearchAllowed(arr2, arr1[i]))
				Items.Add(new ComboItem(arr1[i].TranslatedName, arr1[i].Wert));
		}

		Text = old;
		Changed = false;
	}

	private bool isSearchAllowed(GEObüroEinstellungen.SuchObjekt[] arrOUT, GEObüroEinstellungen.SuchObjekt soIN)
	{
		for(int i = 0; i < arrOUT.Length; i++)
		{
			// Exclusions are matched by translated name.
			if(arrOUT[i].TranslatedName.Equals(soIN.TranslatedName))
				return false;

		}
		// Tagebuch is hidden for users limited to their own diaries who have no MitarbeiterID
		// above zero.
		if(soIN.Name == "Tagebuch" && GEObüroMain.meineRechte.Eigene_Tagebücher && GEObüroMain.MitarbeiterID <= 0)
			return false;

		return true;
	}
}
