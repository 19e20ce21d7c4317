/*
 * A base grid list whose table name comes from the class name, minus a five-character suffix.
 * SetSelect either selects the table's rows for one element or, in summary or project mode, joins
 * across an order's sections or an address's sub-addresses and locks the grid. Access rights then
 * lock it further. SaveChanges briefly swaps in a plain table select so the base class can store
 * edits. Dragging selected rows out of the grid and completing a Move saves them and requeries.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using System.Xml.Linq;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public class GBXXXListe : CellEventBasisliste
	{
		#region Fields

		private Container components = null;

		#endregion

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// GBControlConvertedLayout
			// 
			this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
			this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
			this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
			// 
			// GBXXXListe
			// 
			this.Name = "GBXXXListe";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public bool IsAuftragsProjekt = false;
		bool spezialEnableDragDrop;
		bool zusammenfassung;

		#region Properties

		public virtual GBAuftrag Auftrag { get; set; }

		protected virtual string Tabelle
		{
			get
			{
				// Example: a class named GBFooListe gives GBFoo, because the last five characters
				// are cut.
				return GetType().Name.Substring(0, GetType().Name.Length - 5);
			}
		}

		protected virtual string selectbase
		{
			get
			{
				// Holds everything after the select keyword; callers add select themselves.
				return "t.* from " + Tabelle + " t";
			}
		}
		#endregion

		#region public GBXXXListe()
		public GBXXXListe() {
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (!System.Windows.Forms.Designer.DesignMode) {
				Grid.MouseMove += new MouseEventHandler(Grid_MouseMove);
				ActivateContextMenu();
			}
		}
		#endregion

		#region public bool Zusammenfassung
		/// <summary>
		/// Gibt an, ob Eigenatbezogen oder Auftragsbezogen angezeigt wird
		/// </summary>
		public bool Zusammenfassung {
			get {
				return zusammenfassung;
			}
			set {
				// ReadOnly is read before it is forced to true, so drag stays possible in summary
				// mode only if the list was editable before.
				spezialEnableDragDrop = !ReadOnly && value;
				zusammenfassung = value;
				if (zusammenfassung)
					ReadOnly = true;
			}
		}
		#endregion

		#region CreateColumnStyle

		public GBComboBoxAdresse comboBoxAdresse;
		public GBComboBoxGemarkung comboBoxGemarkung;

		/// <summary>
		/// Keeps the editors of the #Adresse and #Gemarkung columns reachable from outside; the
		/// casts throw if those columns use another editor type.
		/// </summary>
		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) {
			cs = base.CreateColumnStyle(c, cs);

			if (cs != null) {
				if (c.ColumnName == "#Adresse") {
					this.comboBoxAdresse = (GBComboBoxAdresse)cs.Control;
				}
				else
				if (c.ColumnName == "#Gemarkung") {
					this.comboBoxGemarkung = (GBComboBoxGemarkung)cs.Control;
				}
			}

			return cs;
		}
		#endregion

		#region SetSelect
		public override void SetSelect(SelectEventArgs e) {
			// currentElement keeps the caller's selection while e may be rewritten with expanded
			// IDs; it is put back into _currentelem at the end.
			SelectEventArgs currentElement = _currentelem = e;
			if (!IsAuftragsProjekt && Zusammenfassung)
				switch (e.ElementTyp) {
					case "Auftrag":
						int j = int.Parse(e.ElementId);
						// Replaces the order id by a CSV of that order and its section IDs.
						e = new SelectEventArgs(e.ElementTyp, GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(j));
						break;
					case "Adresse":
						e = new SelectEventArgs(e.ElementTyp, GBSuche.GetUnterobjektIDs(e.ElementId, GBSuche.UnterobjektArt.Adressen));
						break;
				}
			if (!Zusammenfassung && !this.IsAuftragsProjekt) {
				this.HiddenColumns = null;
				base.SetSelect(new SelectEventArgs(e, "select " + selectbase));
			}
			else {
				string sql = "";
				HiddenColumns = null;

				switch (e.ElementTyp) {
					case "Auftrag":
						sql = "select ";
						if (!this.IsAuftragsProjekt) {
							this.HiddenColumns = new string[] { "#Auftrag" };
							sql += "isnull(cast (Abschnitt as varchar) + ' ' + isnull(Abschnittname,''),'') Abschnitt, ";
						}
						sql += "{0} join gbauftrag on gbauftrag.id=t.#auftrag where t.#auftrag in ({1})";
						break;
					case "Adresse":
						this.HiddenColumns = new string[] { "#Adresse" };
						// {2} is the originally selected address, so its own rows show null here
						// and rows of sub-addresses show their address id.
						sql = @"
select case when #Adresse not in ({2}) then #Adresse else null end AS #Adresse#Unteradresse,
	{0}
join gbadresse on gbadresse.id=t.#adresse
where t.#adresse in ({1})";
						break;
				}

				// With no element id nothing is queried, but the list still turns read-only.
				if (currentElement.ElementId != null) {
					string pSql = string.Format(sql, selectbase, e.ElementId, currentElement.ElementId);
					if (where.Length > 0)
						pSql += " and " + where;
					base.SetSelect(new SelectEventArgs(pSql));
				}
				this.ReadOnly = true;
			}

			if (e.ElementTyp != null) {
				GBZugriffsrecht zugriffsrecht =
					GEObüroMain.getZugriffsRecht(e.ElementTyp + "_" + Tabelle.Substring(2), true);
				if (zugriffsrecht.Speichern == null || !zugriffsrecht.Speichern.Erlaubt || this.IsAuftragsProjekt) {
					this.ReadOnly = true;
					this.DataGrid.AllowNew = false;
					// ReadOnly is already true here, so the Zusammenfassung setter also turns drag
					// off.
					this.Zusammenfassung = true;
				}

				if (zugriffsrecht.Löschen == null || !zugriffsrecht.Löschen.Erlaubt || this.IsAuftragsProjekt) {
					this.DataGrid.AllowDelete = false;
				}
			}
			_currentelem = currentElement;
		}
		#endregion

		#region SaveChanges
		public override void SaveChanges()
		{

			// Project mode never saves.
			if (!IsAuftragsProjekt)
			{
				string s = da.SelectCommand.CommandText;
				da.SelectCommand.CommandText = "Select * from " + Tabelle;
				try {
					base.SaveChanges();
				}
				finally {
					// The original select is restored in finally, even if saving throws.
					da.SelectCommand.CommandText = s;
				}
			}


		}
		#endregion

		#region Grid_MouseMove
		private void Grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				if (!ReadOnly || spezialEnableDragDrop) {
					// A drag starts only once the pointer leaves the control to the left or right.
					if (e.X < 0 || e.X > Width) {
						DataRow[] selectedrows = Grid.SelectedRows;
						if (selectedrows.Length == 0 && Grid.CurrencyManager.Position >= 0) {
							// Wenn der DataGrid noch keine Zeile selektiert hat, ist er vielleicht
							// in Bearbeitung. Deshalb wird direkt auf die CurrentZeile zurückgegriffen.
							DataRow r = ((DataRowView)Grid.CurrencyManager.Current).Row;
							if (r.RowState != DataRowState.Detached)
								selectedrows = new DataRow[] { r };
						}
						if (selectedrows.Length != 0 && canDragDrop(selectedrows)) {
							DataObject d = new DataObject();
							d.SetData(selectedrows.GetType(), selectedrows);
							d.SetData(typeof(GBControl), this);
							// Only a completed Move saves, notifies the detail form and requeries;
							// errors are shown, not thrown.
							if (DragDropEffects.Move == Grid.DoDragDrop(d, DragDropEffects.Move)) {
								try {
									SaveChanges();
									if (this.FindForm() is FormDetail Xdet) { Xdet.ObjektController.OnSaved(); }
									Requery();
								}
								catch (Exception Ex) {
									ErrorMessage(Ex.Message);
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region CanDragDrop
		/// <summary>
		/// Every row must pass canDragDropRow; the first refusal ends the check, and the default
		/// row check allows every row.
		/// </summary>
		protected bool canDragDrop(System.Data.DataRow[] rows) {
			bool result = true;
			foreach (System.Data.DataRow row in rows)
				if (!canDragDropRow(row)) {
					result = false;
					break;
				}
			return result;
		}
		protected virtual bool canDragDropRow(System.Data.DataRow rows) {
			return true;
		}
		#endregion
	}
}
