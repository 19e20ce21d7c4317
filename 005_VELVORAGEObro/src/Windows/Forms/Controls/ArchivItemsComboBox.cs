/*
 * Limits a database-backed combo box to current, non-archived entries when the archive feature is
 * active, and offers a context-menu item that switches archived entries on and off. A non-null
 * ForceNurLaufendeEinträge overrides the internal flag. Otherwise the flag starts from the global
 * archive condition and the menu item toggles it. setwhere turns the result into the where clause,
 * and buildSelect calls it first, so each query built sees the current state.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

	public class ArchivItemsComboBox : ItemTextColorComboBox
	{
		[DefaultValue(false)]
		public bool HideContextMenuAuchArchivierte { get; set; }

		[DefaultValue(true)]
		public bool? ForceNurLaufendeEinträge { get; set; } = true;

		protected bool NurLaufendeEinträgeIntern { get; set; } = true;
		protected bool LizenzCheck { get; set; } = true;
		/// <summary>
		/// Keeps the initial flag setup from running again when OnCreateControl is called more than
		/// once.
		/// </summary>
		private bool isCreateControl = false;
		protected string menuItemAuchArchivierteText = "auch archivierte Einträge anzeigen";
		private MenuItem menuAuchArchivierte;

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (DesignMode)
			{
				return;
			}
			if (isCreateControl)
			{
				return;
			}

			isCreateControl = true;
			SetNurLaufendeEinträge();
		}

		protected void Monitor_Auftragsfilter()
		{
			if (GEObüroMain.gbform != null)
			{
				// Removing before adding keeps a single subscription when this is called
				// repeatedly.
				GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= new EventHandler(AuftragFilterCombobox_SelectedValueChanged);
				GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += new EventHandler(AuftragFilterCombobox_SelectedValueChanged);
				setwhere();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && 
				GEObüroMain.gbform != null)
			{
				GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedValueChanged;
			}
			base.Dispose(disposing);
		}

		protected void AddToContextMenu_ShowArchiviert()
		{
			if (ContextMenu == null)
			{
				ContextMenu = new ContextMenu();
			}
			ContextMenu.Popup += ContextMenu_Popup;
			menuAuchArchivierte = ContextMenu.MenuItems.Add(menuItemAuchArchivierteText, new System.EventHandler(menuArchivierte_Click));
		}

		private void SetCheckedForMenuAuchArchivierteEinträge()
		{
			menuAuchArchivierte.Checked = NurLaufendeEinträgeIntern == false;
		}

		protected void ContextMenu_Popup(object sender, EventArgs e)
		{
			SetCheckedForMenuAuchArchivierteEinträge();
			bool showMenuItem_AuchArchivierteEinträge = ShowMenuItem_AuchArchivierteEinträgeAnzeigen();
			// The item is shown only when the property doesn't hide it and the archive is active,
			// not forced and not globally unfiltered. Checked means archived entries are included.
			menuAuchArchivierte.Visible = !HideContextMenuAuchArchivierte & showMenuItem_AuchArchivierteEinträge;
		}

		protected void menuArchivierte_Click(object sender, EventArgs e)
		{
			NurLaufendeEinträgeIntern = !NurLaufendeEinträgeIntern;
			setwhere();
			Requery();
		}

		protected void AuftragFilterCombobox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			SetNurLaufendeEinträge();
			setwhere();
			Requery();
		}

		public override void Requery()
		{
			// The selected value is saved before reloading and written back afterwards, so the
			// selection is kept across a filter change.
			object selectedValue = SelectedValue;
			base.Requery();
			SelectedValue = selectedValue;
		}

		public bool IsNurLaufendeEinträgeAktiv()
		{
			return IsArchivAktiv() && HasNurLaufendeEinträge();
		}

		protected bool HasNurLaufendeEinträge()
		{
			if (ForceNurLaufendeEinträge != null)
			{
				return ForceNurLaufendeEinträge.Value;
			}
			return NurLaufendeEinträgeIntern;
		}

		protected virtual void SetNurLaufendeEinträge()
		{
			NurLaufendeEinträgeIntern = ShowMenuItem_AuchArchivierteEinträgeAnzeigen();
		}

		protected bool ShowMenuItem_AuchArchivierteEinträgeAnzeigen()
		{
			if (IsArchivAktiv() == false)
			{
				return false;
			}
			if (ForceNurLaufendeEinträge != null)
			{
				return false;
			}
			return ArchiviertCondition.IsNoFilterAktiv() == false;
		}

		protected bool IsArchivAktiv()
		{
			// With the license check off, archive filtering counts as active regardless of
			// ArchiviertCondition.
			if (LizenzCheck == false)
			{
				return true;
			}
			return ArchiviertCondition.IsArchivAktiv();
		}

		/// <summary>
		/// Sets where to the archive condition, prefixed with the table name, only when
		/// current-only filtering applies; otherwise it sets an empty string.
		/// </summary>
		protected virtual void setwhere()
		{
			where = IsNurLaufendeEinträgeAktiv() ? ArchiviertCondition.GetConditionText(GetTabellenPrefix()) : string.Empty;
		}

		public override string buildSelect(string idauswahl)
		{
			setwhere();
			return base.buildSelect(idauswahl);
		}

		/// <summary>
		/// Takes from up to its first space and adds a dot: "gbauftrag g" gives "gbauftrag.", and a
		/// blank from gives an empty prefix.
		/// </summary>
		private string GetTabellenPrefix()
		{
			string tabelle = this.from;
			if (!string.IsNullOrWhiteSpace(tabelle))
			{
				int spaceIndex = tabelle.IndexOf(" ");
				if (spaceIndex > -1)
				{
					tabelle = tabelle.Substring(0, spaceIndex);
				}
				return tabelle + ".";
			}
			return string.Empty;
		}
	}
}
