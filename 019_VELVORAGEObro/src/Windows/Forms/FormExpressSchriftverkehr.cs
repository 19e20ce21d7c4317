/*
 * A modal dialog that fills an RTF template from a chosen folder for each (order id, address id,
 * address type) tuple passed in. It then either previews the result or prints it. Drucken loops
 * over the tuples and hands one shared GBSchriftverkehrAssistent to DoFormular by ref. The
 * assistant is created on the first call that has a template file, and Drucken closes and disposes
 * it at the end. Printing closes the dialog, while preview keeps it open for another run. Access
 * rights decide whether the two action buttons are enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Graphics;
using VELVORA.Core.BL;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using System.Runtime.InteropServices.ComTypes;
using static VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormExpressSchriftverkehr : GBForm
	{
		private System.ComponentModel.IContainer components;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxVorlage Vorlagen;
		/// <summary>
		/// Each tuple holds Item1 = order id, Item2 = address id, Item3 = address type. The
		/// sequence is enumerated again on every Drucken call.
		/// </summary>
		private IEnumerable<Tuple<int, int, string>> auftragAdresseAdresstypElemente;
		/// <summary>
		/// Makes sure the one-time setup in OnCreateControl runs only on the first call.
		/// </summary>
		private bool isCreateControl = false;
		#region Designer Erstelltes Datenfeld
		protected VELVORA.Core.Forms.Controls.GBButton ButtonAnsicht;
		protected VELVORA.Core.Forms.Controls.GBButton ButtonPrint;
		protected VELVORA.Core.Forms.Controls.GBButton ButtonClose;
		private VELVORA.Core.Forms.GBDateTimePicker Datum;
		private DevExpress.XtraLayout.LayoutControl FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem Datumitem;
		private DevExpress.XtraLayout.LayoutControlItem Vorlagenitem;
		private DevExpress.XtraLayout.LayoutControlItem ButtonAnsichtitem;
		private DevExpress.XtraLayout.LayoutControlItem ButtonCloseitem;
		private DevExpress.XtraLayout.LayoutControlItem ButtonPrintitem;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
		#endregion

		public FormExpressSchriftverkehr(IEnumerable<Tuple<int, int, string>> auftragAdresseAdresstypElemente)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// In design mode the constructor stops here, so the tuple list, the template path and
			// the rights check are never set.
			if (System.Windows.Forms.Designer.DesignMode)
				return;
			SetModal();

			this.auftragAdresseAdresstypElemente = auftragAdresseAdresstypElemente;

			// Do not include 'platzhalteradressen' folder in this GUI
			Vorlagen.Pfad = @".;Adressen\";

			// Do not allow changing of search pattern
			Vorlagen.Suchmuster = "*.rtf";

			// Zugriffsrecht auf Ansicht und Drucken prüfen
			GBZugriffsrecht recht = GEObüroMain.getZugriffsRecht("FormExpressSchriftverkehr", true);
			// A missing Drucken or Ansicht entry counts as not allowed, so the matching button is
			// disabled.
			ButtonPrint.Enabled = recht.Drucken != null && recht.Drucken.Erlaubt;
			ButtonAnsicht.Enabled = recht.Ansicht != null && recht.Ansicht.Erlaubt;

			// The instance is created only for its effect on this form and the layout control; no
			// reference to it is kept.
			new FormSizeInitializer(this, FormExpressSchriftverkehrlayoutControl1ConvertedLayout, false);
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExpressSchriftverkehr));
			this.Vorlagen = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxVorlage();
			this.ButtonPrint = new VELVORA.Core.Forms.Controls.GBButton();
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
			this.ButtonAnsicht = new VELVORA.Core.Forms.Controls.GBButton();
			this.ButtonClose = new VELVORA.Core.Forms.Controls.GBButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.Datumitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.Vorlagenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.ButtonAnsichtitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.ButtonCloseitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.ButtonPrintitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
			((System.ComponentModel.ISupportInitialize)(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout)).BeginInit();
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Datumitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Vorlagenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonAnsichtitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonCloseitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonPrintitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// Vorlagen
			// 
			this.Vorlagen.AllowNewValue = false;
			resources.ApplyResources(this.Vorlagen, "Vorlagen");
			this.Vorlagen.Name = "Vorlagen";
			// 
			// ButtonPrint
			// 
			resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
			this.ButtonPrint.Appearance.Options.UseTextOptions = true;
			this.ButtonPrint.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ButtonPrint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ButtonPrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrint.ImageOptions.Image")));
			this.ButtonPrint.Name = "ButtonPrint";
			this.ButtonPrint.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
			this.ButtonPrint.UseVisualStyleBackColor = false;
			this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
			// 
			// FormExpressSchriftverkehrlayoutControl1ConvertedLayout
			// 
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.Datum);
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.Vorlagen);
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonAnsicht);
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonClose);
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonPrint);
			resources.ApplyResources(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout, "FormExpressSchriftverkehrlayoutControl1ConvertedLayout");
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Name = "FormExpressSchriftverkehrlayoutControl1ConvertedLayout";
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
			// 
			// Datum
			// 
			resources.ApplyResources(this.Datum, "Datum");
			this.Datum.Name = "Datum";
			this.Datum.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
			// 
			// ButtonAnsicht
			// 
			resources.ApplyResources(this.ButtonAnsicht, "ButtonAnsicht");
			this.ButtonAnsicht.Appearance.Options.UseTextOptions = true;
			this.ButtonAnsicht.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ButtonAnsicht.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ButtonAnsicht.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonAnsicht.ImageOptions.Image")));
			this.ButtonAnsicht.Name = "ButtonAnsicht";
			this.ButtonAnsicht.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
			this.ButtonAnsicht.UseVisualStyleBackColor = false;
			this.ButtonAnsicht.Click += new System.EventHandler(this.ButtonAnsicht_Click);
			// 
			// ButtonClose
			// 
			resources.ApplyResources(this.ButtonClose, "ButtonClose");
			this.ButtonClose.Appearance.Options.UseTextOptions = true;
			this.ButtonClose.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ButtonClose.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ButtonClose.Name = "ButtonClose";
			this.ButtonClose.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
			this.ButtonClose.UseVisualStyleBackColor = false;
			this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.Datumitem,
            this.Vorlagenitem,
            this.ButtonAnsichtitem,
            this.ButtonCloseitem,
            this.ButtonPrintitem,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(378, 95);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// Datumitem
			// 
			this.Datumitem.Control = this.Datum;
			this.Datumitem.Location = new System.Drawing.Point(0, 0);
			this.Datumitem.Name = "Datumitem";
			this.Datumitem.Size = new System.Drawing.Size(358, 24);
			resources.ApplyResources(this.Datumitem, "Datumitem");
			this.Datumitem.TextLocation = DevExpress.Utils.Locations.Left;
			this.Datumitem.TextSize = new System.Drawing.Size(40, 13);
			// 
			// Vorlagenitem
			// 
			this.Vorlagenitem.Control = this.Vorlagen;
			this.Vorlagenitem.Location = new System.Drawing.Point(0, 24);
			this.Vorlagenitem.Name = "Vorlagenitem";
			this.Vorlagenitem.Size = new System.Drawing.Size(358, 25);
			resources.ApplyResources(this.Vorlagenitem, "Vorlagenitem");
			this.Vorlagenitem.TextLocation = DevExpress.Utils.Locations.Left;
			this.Vorlagenitem.TextSize = new System.Drawing.Size(40, 13);
			// 
			// ButtonAnsichtitem
			// 
			this.ButtonAnsichtitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.ButtonAnsichtitem.Control = this.ButtonAnsicht;
			this.ButtonAnsichtitem.Location = new System.Drawing.Point(0, 49);
			this.ButtonAnsichtitem.Name = "ButtonAnsichtitem";
			this.ButtonAnsichtitem.Size = new System.Drawing.Size(104, 26);
			this.ButtonAnsichtitem.TextSize = new System.Drawing.Size(0, 0);
			this.ButtonAnsichtitem.TextVisible = false;
			// 
			// ButtonCloseitem
			// 
			this.ButtonCloseitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.ButtonCloseitem.Control = this.ButtonClose;
			this.ButtonCloseitem.Location = new System.Drawing.Point(254, 49);
			this.ButtonCloseitem.Name = "ButtonCloseitem";
			this.ButtonCloseitem.Size = new System.Drawing.Size(104, 26);
			this.ButtonCloseitem.TextSize = new System.Drawing.Size(0, 0);
			this.ButtonCloseitem.TextVisible = false;
			// 
			// ButtonPrintitem
			// 
			this.ButtonPrintitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.ButtonPrintitem.Control = this.ButtonPrint;
			this.ButtonPrintitem.Location = new System.Drawing.Point(104, 49);
			this.ButtonPrintitem.Name = "ButtonPrintitem";
			this.ButtonPrintitem.Size = new System.Drawing.Size(104, 26);
			this.ButtonPrintitem.TextSize = new System.Drawing.Size(0, 0);
			this.ButtonPrintitem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(208, 49);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(46, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// FormExpressSchriftverkehr
			// 
			this.AcceptButton = this.ButtonPrint;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout);
			this.Name = "FormExpressSchriftverkehr";
			((System.ComponentModel.ISupportInitialize)(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout)).EndInit();
			this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Datumitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Vorlagenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonAnsichtitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonCloseitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonPrintitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wird ausgelöst, wenn die Steuerelemente erstellt werden
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (DesignMode)
				return;

			// Subsequent calls should not add any controls
			if (isCreateControl)
				return;
			// The flag is set before the date is assigned, so any later call returns early and
			// does not overwrite a date the user picked.
			isCreateControl = true;

			// Intialize controls with today's date
			Datum.Value = System.DateTime.Today;
		}

		private void ButtonAnsicht_Click(object sender, EventArgs e)
		{
			Drucken(true);
		}

		private void ButtonPrint_Click(object sender, EventArgs e)
		{
			Drucken(false);
		}
		/// <summary>
		/// A template must be selected. When the tuple list is empty, no assistant is created, and
		/// a print run still closes the dialog.
		/// </summary>
		private void Drucken(bool vorschau)
		{
			// Formular generieren
			// beim Drucken wird der Dialog anschließend geschlossen

			if (Vorlagen.SelectedIndex > -1)
			{
				// Schriftverkehr generieren und entweder drucken oder am Bildschirm anzeigen
				GBSchriftverkehrAssistent ass = null;
				// Every tuple reuses the same assistant, so the window is opened only once per
				// run.
				foreach (Tuple<int, int, string> element in auftragAdresseAdresstypElemente)
				{
					int auftragId = element.Item1;
					int adressId = element.Item2;
					string adressTyp = element.Item3;
					DoFormular(vorschau, ref ass, adressId, auftragId, adressTyp);
				}
				// Close and dispose the assistant, if one was created
				if (ass != null)
				{
					// The assistant is closed before it is disposed, and the variable is cleared
					// so it cannot be used again.
					ass.Close();
					ass.Dispose();
					ass = null;
				}

				// Keep form open, if in preview mode
				if (!vorschau)
				{
					FindForm().Close();
				}
			}
			else
			{
				// With no template selected, nothing is generated; an error is shown and focus
				// returns to the template list.
				MessageBox.Show(this, ml_string(2782, "Feld darf nicht leer sein."), ml_string(2210, "Fehler"),
								MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Vorlagen.Focus();
			}
		}
		/// <summary>
		/// Uses the selected item's file. A null file returns true without creating the assistant.
		/// Because the assistant is shared, each call overwrites the address, order and type values
		/// left by the previous tuple.
		/// </summary>
		private bool DoFormular(bool voransicht, ref GBSchriftverkehrAssistent ass, int adressId, int auftragId,
								string adressTyp)
		{
			string file = ((VELVORA.Core.Forms.Controls.FileListComboBox.DateiInformation)Vorlagen.SelectedItem).Datei;
			if (file != null)
			{
				// Wenn noch keine Instanz erstellt wurde, jetzt neue Instanz erstellen
				if (ass == null)
				{
					ass = new GBSchriftverkehrAssistent(false);
					ass.Suchpfad = Vorlagen.Pfad;
					ass.Owner = this;
					ass.Show();
				}

				ass.Adresse.ID = adressId;
				ass.AuftragId = auftragId;
				ass.Adresstyp = adressTyp;
				ass.ParentName = "Express";

				// Datumsfeld an den Assistenten übergeben
				if (Datum.Value is System.DateTime date)
					ass.Datum = date;

				// The result of DoRtfFile is returned, but Drucken does not use it.
				return ass.DoRtfFile(file, voransicht);
			}
			return true;
		}
		private void ButtonClose_Click(object sender, EventArgs e)
		{
			FindForm().Close();
		}
	}
}
