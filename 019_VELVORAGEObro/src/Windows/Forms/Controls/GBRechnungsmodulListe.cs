/*
 * Lists Rechnungsmodul records, marking Version as hidden, giving Gruppen no column style, and
 * limiting rows to one billing module class found in the loaded assemblies. SetSelect picks the
 * first cloneable module whose class name contains "LVAbrechnungsmodul" and filters on that name.
 * If none matches, it filters on ID = -1 and makes the list read-only. After loading, the class
 * name becomes the default for new rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBRechnungsmodulListe : VELVORA.GEObüro.Windows.Forms.Controls.GBIDBasisListe
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			// Returning null skips this column; all others get the base style.
			if (c.ColumnName == "Gruppen")
				return null;

			return base.CreateColumnStyle(c, cs);
		}

		public GBRechnungsmodulListe()
		{
			this.HiddenColumns = new string[]{"Version"};

			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Führen Sie die Konstruktion der Komponente aus. Lassen Sie sich
		/// hiervon nicht die Finger brechen. Hier dürfen
		/// keine Inhalte eingegeben werden, die mit dem Quelltext-Editor
		/// bearbeitet werden.
		/// </summary>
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
            // GBRechnungsmodulListe
            // 
            this.Name = "GBRechnungsmodulListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		public override void SetSelect(SelectEventArgs e)
		{
			IAbrechnungsmodul[] abrechnungsmodule = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies();

			StringBuilder whereBuilder = new StringBuilder();
			// Keeps the last name examined even without a match, so it still becomes the default:
			// with no modules at all it stays "".
			string klassenname = "";

			foreach (IAbrechnungsmodul modul in abrechnungsmodule)
			{
				klassenname = modul.Klassenname;
				if (modul is ICloneable && klassenname.IndexOf("LVAbrechnungsmodul") > -1)
				{
					whereBuilder.Append("_Klassenname='");
					whereBuilder.Append(klassenname);
					whereBuilder.Append("'");

					break;
				}
			}

			if (whereBuilder.Length > 0)
				where = whereBuilder.ToString();
			else
			{
				where = "ID = -1";
				ReadOnly = true;
			}
			
			base.SetSelect(new SelectEventArgs("Rechnungsmodul", null));

			this.ds.Tables[0].Columns["_Klassenname"].DefaultValue = klassenname;
		}
	}
}
