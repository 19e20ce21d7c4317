using System.Drawing;
using System.Media;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using SqlKata;


namespace VELVORA.GEObüro.Abrechnungsmodule.Base;


public partial class MitarbeitergruppenListe
{
	private System.ComponentModel.IContainer components;

	private VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender lizenzControllerExtender1;



	#region Von Windows Form-Designer generierter Code
	/// <summary>
	/// Erforderliche Methode für die Designerunterstützung.
	/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
	/// </summary>
	private void InitializeComponent()
	{
this.components = new System.ComponentModel.Container();
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Abrechnungsmodule.Base.MitarbeitergruppenListe));
this.lizenzControllerExtender1 = new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender(this.components);
((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
this.GBControlConvertedLayout.SuspendLayout();
this.SuspendLayout();
// 
// Grid
// 
resources.ApplyResources(this.Grid, "Grid");
// 
// GBControlConvertedLayout
// 
this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
// 
// lizenzControllerExtender1
// 
this.lizenzControllerExtender1.ActiveControl = this;
this.lizenzControllerExtender1.ShowTooltip = true;
// 
// MitarbeitergruppenListe
// 
this.AutoSizeHeight = true;
this.Name = "MitarbeitergruppenListe";
resources.ApplyResources(this, "$this");
((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
this.GBControlConvertedLayout.ResumeLayout(false);
this.ResumeLayout(false);
}
		#endregion
}
