/*
 * Grid list for a split's shares in which rows can be edited but not added, moved or deleted. The
 * address and Kostenträger columns are read-only. Edits are committed to the DataSet at once
 * instead of being reported as pending. ResetAufteilung rebuilds the sum row over the Anteile
 * column.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;

	using System.Data;
	using System.Data.OleDb;
	using System.ComponentModel;
	using System.Windows.Forms;
	using VELVORA.GEObüro.BL;
	using VELVORA.GEObüro.IO;
	using VELVORA.GEObüro.Forms.Components;
using VELVORA.Core.Data;
	using VELVORA.Core.Forms.Controls;
	using VELVORA.Core.Forms.Components;



	/// <summary>
	/// Zusammenfassung für AufteilungsListe.
	/// </summary>
	public class AufteilungsListe : GBBasisListe
	{
		private System.ComponentModel.Container components = null;
		private System.Data.DataRow summenRow;
		private const string anteileSpaltenName = "Anteile";
		private const string adresseSpaltenName = "#Adresse";

		/// <summary>
		/// Erzeugt eine neue AufteilungsListe.
		/// </summary>
		public AufteilungsListe()
		{
			InitializeComponent();
			Grid.AllowNew = false; // Es sind keine neuen Zeilen möglich
			Grid.AllowRowMoving = false; // Zeilen können nicht verschoben werden
			Grid.AllowDelete = false; // Es können keine Zeilen gelöscht werden
			this.Grid .CurrentCellChanged += new EventHandler(Grid_CurrentCellChanged);
			this.EnableAnsichten = false;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// evt zusätzliche Ressourcen freigeben, die von diesem Steuerlement verwendet werden.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			// Dispose des Steuerelemente - Basisklasse aufrufen
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)this.Grid).BeginInit();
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
			// AufteilungsListe
			// 
			this.EnableAnsichten = false;
			this.Name = "AufteilungsListe";
			((System.ComponentModel.ISupportInitialize)this.Grid).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) 
		{
			cs = base .CreateColumnStyle (c, cs);

			string s = c.ColumnName.ToLower ();

			// The column name is lower-cased first, so this check ignores case.
			if (s == "#adresse" || s == "kostenträger") 
			{
				cs.ReadOnly = true;
			} 
			return cs;
		}

		/// <summary>
		/// Commits all DataSet edits and always returns false, so callers never see unsaved changes
		/// in this list.
		/// </summary>
		public override bool HasChanges() 
		{
			if (ds != null) 
			{
				ds.AcceptChanges ();
			}
			return false;
		}

		public override void SaveChanges() 
		{
			if (ds != null) 
			{
				ds.AcceptChanges ();
			}
		}
		
		/// <summary>
		/// Selection events are ignored.
		/// </summary>
		public override void SetSelect (SelectEventArgs e) 
		{
		}
		public void ResetAufteilung()
		{
			refreshSummenRow ();
		}


		private void Grid_CurrentCellChanged(object sender, System.EventArgs e)
		{

		}

		private void refreshSummenRow() 
		{
			// Old sum rows are removed first so that only one sum row exists after each refresh.
			// The new row is kept in summenRow.
			removeSummenRows ();

			this.summenRow = AddSumme(new string[] {anteileSpaltenName});
		}


		/// <summary>
		/// Requires ds to hold at least one table. Matching rows are collected first and removed
		/// afterwards, because removing from Rows while foreach enumerates it throws.
		/// </summary>
		private void removeSummenRows() 
		{
			ArrayList remRows = new ArrayList();

			foreach(DataRow row in this.ds.Tables[0].Rows)
			{
				if (isSummenZeile (row)) 
				{
					remRows.Add (row);
				}
			}

			foreach(DataRow row in remRows)
			{
				this.ds.Tables[0].Rows.Remove(row);
			}
		}
	}
}
