using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.Ressource;
using VELVORA.GEObüro.Windows.Forms;


#pragma warning disable CS1591

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class SchriftverkehrsControl : GBControl
	{
		protected global::VELVORA.Core.Forms.Controls.GBButton ButtonAnsicht;

		protected global::VELVORA.Core.Forms.Controls.GBButton ButtonClose;

		protected global::VELVORA.Core.Forms.Controls.GBButton ButtonPrint;

		protected bool htmlDrucken;

		protected global::VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent ass;

		private bool isCreateControl;

		private global::VELVORA.GEObüro.Schriftverkehr.SchriftverkehrsManager manager = new global::VELVORA.GEObüro.Schriftverkehr.SchriftverkehrsManager();

		public SchriftverkehrsControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::VELVORA.GEObüro.Windows.Forms.Controls.SchriftverkehrsControl));
			ButtonAnsicht = new global::VELVORA.Core.Forms.Controls.GBButton();
			ButtonClose = new global::VELVORA.Core.Forms.Controls.GBButton();
			ButtonPrint = new global::VELVORA.Core.Forms.Controls.GBButton();
			SuspendLayout();
			resources.ApplyResources(ButtonAnsicht, "ButtonAnsicht");
			ButtonAnsicht.Appearance.Options.UseTextOptions = true;
			ButtonAnsicht.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
			ButtonAnsicht.Appearance.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
			ButtonAnsicht.Image = global::VELVORA.Ressource.Icons16.Preview_16x16;
			ButtonAnsicht.Name = "ButtonAnsicht";
			ButtonAnsicht.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			ButtonAnsicht.UseVisualStyleBackColor = false;
			ButtonAnsicht.Click += new global::System.EventHandler(ButtonAnsicht_Click);
			resources.ApplyResources(ButtonClose, "ButtonClose");
			ButtonClose.Name = "ButtonClose";
			ButtonClose.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			ButtonClose.UseVisualStyleBackColor = false;
			ButtonClose.Click += new global::System.EventHandler(ButtonClose_Click);
			resources.ApplyResources(ButtonPrint, "ButtonPrint");
			ButtonPrint.Appearance.Options.UseTextOptions = true;
			ButtonPrint.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
			ButtonPrint.Appearance.TextOptions.VAlignment = global::DevExpress.Utils.VertAlignment.Center;
			ButtonPrint.Image = global::VELVORA.Ressource.Icons16.Document_Add_16x16;
			ButtonPrint.Name = "ButtonPrint";
			ButtonPrint.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			ButtonPrint.UseVisualStyleBackColor = false;
			ButtonPrint.Click += new global::System.EventHandler(ButtonPrint_Click);
			base.Controls.Add(ButtonPrint);
			base.Controls.Add(ButtonAnsicht);
			base.Controls.Add(ButtonClose);
			base.Name = "SchriftverkehrsControl";
			ResumeLayout(false);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (global::System.Windows.Forms.Designer.DesignMode)
			{
				return;
			}
			if (isCreateControl)
			{
				return;
			}
			isCreateControl = true;
			setRecht();
		}

		private void setRecht()
		{
			global::VELVORA.GEObüro.Windows.Forms.FormDetail formDetail = base.FindForm() as global::VELVORA.GEObüro.Windows.Forms.FormDetail;
			if (formDetail != null)
			{
				global::VELVORA.GEObüro.Data.GBZugriffsrecht zugriffsRecht = global::VELVORA.GEObüro.Windows.Forms.GEObüroMain.getZugriffsRecht(formDetail.ObjektControl.Name, true);
				if (zugriffsRecht != null && zugriffsRecht.Drucken != null && zugriffsRecht.Drucken.Erlaubt)
				{
					ButtonPrint.Enabled = true;
				}
				else
				{
					ButtonPrint.Enabled = false;
				}
				if (zugriffsRecht != null && zugriffsRecht.Ansicht != null && zugriffsRecht.Ansicht.Erlaubt)
				{
					ButtonAnsicht.Enabled = true;
				}
				else
				{
					ButtonAnsicht.Enabled = false;
				}
			}
		}

		public global::VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent getNewSchriftverkehrsAssistent(bool nurAdressen)
		{
			ass = manager.GetNewSchriftverkehrsAssistent(nurAdressen);
			ass.Load += ass_Load;
			ass.Closing += ass_Closing;
			return ass;
		}

		protected override void DoPrint(bool voransicht)
		{
			if (htmlDrucken)
			{
				base.DoPrint(voransicht);
			}
		}

		public override bool HasChanges()
		{
			return false;
		}

		private void ButtonAnsicht_Click(object sender, global::System.EventArgs e)
		{
			ass = null;
			DoPrint(voransicht: true);
		}

		private void ButtonPrint_Click(object sender, global::System.EventArgs e)
		{
			ass = null;
			DoPrint(voransicht: false);
		}

		private void ass_Load(object sender, global::System.EventArgs e)
		{
			if (!global::System.Windows.Forms.Designer.DesignMode)
			{
				ButtonAnsicht.Enabled = (ButtonPrint.Enabled = false);
			}
		}

		private void ass_Closing(object sender, global::System.ComponentModel.CancelEventArgs e)
		{
			if (!global::System.Windows.Forms.Designer.DesignMode)
			{
				ButtonAnsicht.Enabled = (ButtonPrint.Enabled = true);
				setRecht();
			}
		}

		private void ButtonClose_Click(object sender, global::System.EventArgs e)
		{
			base.FindForm().Close();
		}
	}
}
