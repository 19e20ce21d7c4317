/*
 * Shows advance and partial payments in a grid for selection: rows cannot be added or deleted, and
 * every column is read-only except "#Kostenträger", whose combo box gets its items from
 * GBAbrechnungsmodule. CreateColumnStyle sets the column rules, and isReadOnly adds per-row locks
 * on top of them. SetSelect, HasChanges and SaveChanges do nothing, so this class neither reports
 * nor stores edits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;

using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Components.Stubborn;
using VELVORA.Core.Linq.Extensions;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.Enumerations;
using VELVORA.GEObüro.Domain.Model.Behavior;
using VELVORA.GEObüro.Domain.Enumerations;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for VorschussAbschlagAuswahlListe.
	/// </summary>
	public class VorschussAbschlagAuswahlListe : GBBasisListe
	{
		/// <summary>
		/// Gets or sets the calculation.
		/// </summary>
		/// <value>The calculation.</value>
		[
		DefaultValue(null),
		]
		public virtual AbrechnungsartBerechnung Berechnung { get; set; }


		/// <summary>
		/// Initializes a new instance of the <see cref="VorschussAbschlagAuswahlListe"/> class.
		/// </summary>
		public VorschussAbschlagAuswahlListe()
		{
			((CustomDataGrid)DataGrid).AllowDelete = false;
			((CustomDataGrid)DataGrid).AllowNew = false;
			HideSpalten(new string[]{ "Auswahl"});
		}

		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			cs = base.CreateColumnStyle(c, cs);

			if (null != cs)
			{
				var columnName = c.ColumnName;
				switch (columnName)
				{
					// Auswahl keeps whatever read-only setting the base style gave it; the
					// constructor hides this column anyway.
					case "Auswahl":
            break;
          case "#Kostenträger":
            (cs.Control as GBComboBoxKostenträger).Items.AddRange(GBAbrechnungsmodule.Instance.KostenträgerItems);
            ((GBDataGridComboBoxColumn)cs).ComboboxTypFormOpening += AuswahlListe_ComboboxTypFormOpening;
            // The only column this switch makes editable.
            cs.ReadOnly = false;
            break;
          case "Skonto":
            cs.HeaderText = "Netto-Skonto";
            cs.ReadOnly = true;
            break;
          case "Bruttobetrag":
            cs.HeaderText = "anzurechn. Bruttobetrag";
            cs.ReadOnly = true;
            break;
          default:
            cs.ReadOnly = true;
            break;
        }
      }
      return cs;
    }

    private void AuswahlListe_ComboboxTypFormOpening(object sender, CancelEventArgs e)
    {
      // Cancels every ComboboxTypFormOpening event raised by the Kostenträger column.
      e.Cancel = true;
    }

    public override void SetSelect(SelectEventArgs e)
    {
    }
    
    public override bool HasChanges() {
			return false;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			 ((System.Windows.Forms.Control)GBControlConvertedLayout).SuspendLayout();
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
			((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex(this.ansicht, 0);
			((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex(this.Grid, 0);
			this.EnableAnsichten = false;
			// 
			// VorschussAbschlagAuswahlListe
			// 
			this.Name = "VorschussAbschlagAuswahlListe";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			 ((System.Windows.Forms.Control)GBControlConvertedLayout).ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public override void SaveChanges()
		{
		}

		protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
		{
			// A row is locked if any check is true; because || stops at the first true, the
			// DataTable query in ExistAbschlägeInRechnung runs only when the cheaper checks all
			// fail.
			return base.isReadOnly(cs, row) || IsAbschlagAngerechnet(row) || IsRechnungAnsatzEigen(row.Row) ||
				   ExistAbschlägeInRechnung(row.Row.Table, (int)row["#Rechnung"]);
		}

		/// <summary>
		/// Prüft, ob der Abschlag bereits in einer Rechnung angerechnet ist
		/// </summary>
		/// <param name="row">Abschlag</param>
		private bool IsAbschlagAngerechnet(DataRowView row)
		{
			// Only a stored int counts; DBNull or any other type yields false.
			return row["#Rechnung#angerechnet_in"] is int;
		}

		private bool IsRechnungAnsatzEigen(DataRow row)
		{
			// FirstOrDefault returns 0 when nothing matches, so ids {5, 7} with "#Rechnung" 7
			// gives 7 > 0 (true), and "#Rechnung" 9 gives 0 (false). int.Equals(object) matches
			// only a boxed int of equal value, and an id of 0 never counts.
			return AbrechnungsartBerechnung.BerechnungsInfo.RechnungsIDs.FirstOrDefault<int>(id => id.Equals(row["#Rechnung"])) > 0;
		}

		/// <summary>
		/// Ermittelt, ob in der aktuelle Rechnung bereits Abschläge angerechnet worden sind
		/// </summary>
		/// <param name="table">Vorschussliste</param>
		/// <param name="rechnungsId">Rechnung, bei der geprüft werden soll</param>
		/// <returns></returns>
		private bool ExistAbschlägeInRechnung(DataTable table, int rechnungsId)
		{
			// Finds rows credited in rechnungsId and is true if any of them belongs to an invoice
			// listed in RechnungsIDs.
			return table.Select($"[#Rechnung#angerechnet_in]={rechnungsId}")
				           .FirstOrDefault<DataRow>(row => IsRechnungAnsatzEigen(row)) != null;
		}
	}
}
