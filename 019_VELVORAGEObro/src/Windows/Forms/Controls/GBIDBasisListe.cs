/*
 * Base list that switches on the inherited showId flag and, on first load, hooks the hosting
 * detail form's help lookup so that a few object controls open a fixed help page. The object
 * control's name is read once and captured by the handler, and each later help request looks it up
 * in a fixed table. It also withholds the #Firma column style when the main form has no company
 * filter combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Reports;


namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public class GBIDBasisListe : GBBasisListe {
		#region ctor
		public GBIDBasisListe() {
			InitializeComponent();
			showId = true;
		}

		protected override void OnFirstLoad() {
			base.OnFirstLoad();

			var form = (FormDetail) FindForm();
			var objektName = GetObjektName(form);

			// objektName is captured here, so the table lookup always uses the object control that
			// was present at first load.
			form.HelpUri.CustomHelpUri += (_, e) => SetCustomHelpUri(e, objektName);
		}

		private string GetObjektName(FormDetail form) {
			if(form == null) {
				return null;
			}

			return form.ObjektControl?.Name;
		}

		private void SetCustomHelpUri(HelpUriEventArgs e, string objektName) {
			// With a null or empty name, or a name missing from the table, e.Uri keeps the value
			// it already had.
			if(!ExistsCustomUri(objektName)) {
				return;
			}

			var customUri = GetCustomHelpUri(objektName);
			e.Uri = customUri;
		}

		private bool ExistsCustomUri(string objektName) {
			return !string.IsNullOrEmpty(objektName) && customHelpUris.ContainsKey(objektName);
		}

		private string GetCustomHelpUri(string objektName) {
			return customHelpUris[objektName];
		}

		/// <summary>
		/// Keys are ObjektControl names and values are help-file paths with a page anchor; two keys
		/// share the same target.
		/// </summary>
		private readonly Dictionary<string, string> customHelpUris = new Dictionary<string, string> {
			{"ObjektAufgabenStatus", @"Aufgabenübersicht\Aufgabenübersicht.htm#Vorbereitung" },
			{"ObjektAufgabenGruppe", @"Aufgabenübersicht\Aufgabenübersicht.htm#Vorbereitung" },
			{"ObjektAuftragsübersichtAnsicht", @"Auftragsübersicht\Auftragsübersicht.htm#Vorberei" },
		};
		#endregion

		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) {
			// No style is made for #Firma when no company filter combo box exists; every other
			// column goes through the base.
			if(GEObüroMain.gbform.FirmaFilterCombobox == null && c.ColumnName.Equals("#Firma")) {
				return null;
			}

			return base.CreateColumnStyle(c, cs);
		}

		private void InitializeComponent() {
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
			// GBIDBasisListe
			// 
			this.Name = "GBIDBasisListe";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
