using System;
using DevExpress.Utils;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public partial class GBAdressSchriftverkehr : SchriftverkehrsControl
{
	GBAdressViewer AdrDetails;
	GBComboBoxBenutzer comboErsteller;
	GBLabel label4;
	GBLabel label3;
	GBLabel label1;
	Core.Forms.GBDateTimePicker Datum;
	GBComboBoxVorlage comboVorlagen;
	System.ComponentModel.Container components;

	private int _adressid;

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdressSchriftverkehr));
		AdrDetails = new GBAdressViewer();
		comboErsteller = new GBComboBoxBenutzer();
		label4 = new GBLabel();
		label3 = new GBLabel();
		label1 = new GBLabel();
		Datum = new VELVORA.Core.Forms.GBDateTimePicker();
		comboVorlagen = new GBComboBoxVorlage();
		SuspendLayout();
		//
		// AdrDetails
		//
		AdrDetails.anrede = false;
		resources.ApplyResources(AdrDetails, "AdrDetails");
		AdrDetails.Name = "AdrDetails";
		AdrDetails.TabStop = false;
		//
		// comboErsteller
		//
		resources.ApplyResources(comboErsteller, "comboErsteller");
		comboErsteller.Name = "comboErsteller";
		comboErsteller.Typ = "Benutzer";
		comboErsteller.SelectedIndexChanged += new EventHandler(comboErsteller_Changed);
		//
		// label4
		//
		resources.ApplyResources(label4, "label4");
		label4.Name = "label4";
		//
		// label3
		//
		resources.ApplyResources(label3, "label3");
		label3.Name = "label3";
		//
		// label1
		//
		label1.Appearance.Options.UseTextOptions = true;
		label1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
		label1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
		resources.ApplyResources(label1, "label1");
		label1.Name = "label1";
		//
		// Datum
		//
		resources.ApplyResources(Datum, "Datum");
		Datum.Name = "Datum";
		//
		// comboVorlagen
		//
		comboVorlagen.AllowNewValue = false;
		resources.ApplyResources(comboVorlagen, "comboVorlagen");
		comboVorlagen.Name = "comboVorlagen";
		//
		// GBAdressSchriftverkehr
		//
		Controls.Add(comboVorlagen);
		Controls.Add(comboErsteller);
		Controls.Add(label4);
		Controls.Add(label3);
		Controls.Add(label1);
		Controls.Add(Datum);
		Controls.Add(AdrDetails);
		Name = "GBAdressSchriftverkehr";
		resources.ApplyResources(this, "$this");
		Controls.SetChildIndex(AdrDetails, 0);
		Controls.SetChildIndex(Datum, 0);
		Controls.SetChildIndex(label1, 0);
		Controls.SetChildIndex(label3, 0);
		Controls.SetChildIndex(label4, 0);
		Controls.SetChildIndex(comboErsteller, 0);
		Controls.SetChildIndex(comboVorlagen, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
