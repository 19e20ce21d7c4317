/*
 * Popup with a checked list of address types that is filled once from the repository when the
 * control is built. It converts between a space-separated string of short names and the check
 * states of the items. Each item shows "Kurzname Name" but keeps only the short name in Tag. The
 * Tag value is what gets matched when setting checks and returned when reading them back.
 * AdresstypenControl exposes the popup container that holds the list.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.AuftragAdresse
{
	public class AdresstypenPopupControl : XtraUserControl
	{
		private readonly AdresstypenRepository adresstypenRepository;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.PopupContainerControl popupContainerControlAdresstypen;
		private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxAdresstypen;
		/// <summary>
		/// The same separator is used for both splitting and joining. A short name that contains a
		/// space would therefore come back as two names.
		/// </summary>
		private readonly char delimiter = ' ';

		public AdresstypenPopupControl(AdresstypenRepository adresstypenRepository)
		{
			this.adresstypenRepository = adresstypenRepository;
			InitializeComponent();
			// This is set after InitializeComponent because the list control only exists from that
			// point on.
			checkedListBoxAdresstypen.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			// The repository is loaded and the items are added each time a control is constructed.
			// No later refresh happens here.
			InitCheckedListControl();
		}

		private void InitCheckedListControl()
		{
			var adresstypenkurznamen = GetAdresstypenKurznameName();
			var checkedListBoxItems = GetCheckListBoxItems(adresstypenkurznamen);
			checkedListBoxAdresstypen.Items.AddRange(checkedListBoxItems);
		}

		private CheckedListBoxItem[] GetCheckListBoxItems(IEnumerable<(string Kurzname, string Name)> adresstypenkurznamen)
		{
			var checkedListBoxItems = new List<CheckedListBoxItem>();
			foreach (var kurznamenName in adresstypenkurznamen)
			{
				// For example, ("AB", "Beispiel") is shown as "AB Beispiel" with Tag "AB". Only
				// the Tag takes part in matching.
				var checkedListBoxItem = new CheckedListBoxItem(GetDisplayName(kurznamenName.Kurzname, kurznamenName.Name))
				{
					Tag = kurznamenName.Kurzname
				};
				checkedListBoxItems.Add(checkedListBoxItem);
			}
			return checkedListBoxItems.ToArray();
		}

		private string GetDisplayName(string kurzname, string name)
		{
			return $"{kurzname} {name}";
		}

		private IEnumerable<(string Kurzname, string Name)> GetAdresstypenKurznameName()
		{
			// Load runs before the read, so the pairs reflect the repository state at construction
			// time.
			adresstypenRepository.Load();
			return adresstypenRepository.GetAdresstypKurznameName();
		}

		public PopupContainerControl AdresstypenControl => popupContainerControlAdresstypen;

		public void SetAdresstypenKurznamenToControl(string adresstypenKurznamen)
		{
			var adresstypen = GetAdresstypenFromValue(adresstypenKurznamen);
			SetCheckedStatus(adresstypen);
		}

		private string[] GetAdresstypenFromValue(string editValue)
		{
			// For example, "AB  CD " gives ["AB", "CD"] because empty entries are dropped. A null
			// value gives null rather than an empty array.
			return editValue?.Split(new char[] { delimiter }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		private void SetCheckedStatus(string[] adresstypen)
		{
			foreach (CheckedListBoxItem item in checkedListBoxAdresstypen.Items)
			{
				// A null array leaves every item unchecked. Matching is an exact, case-sensitive
				// comparison with the Tag, and short names in the value that have no item are
				// ignored.
				var itemWillBeChecked = adresstypen?.Contains((string)item.Tag) == true ? true : false;
				var checkState = itemWillBeChecked ? CheckState.Checked : CheckState.Unchecked;
				item.CheckState = checkState;
			}
		}

		public string GetAdresstypenKurznamenFromControl()
		{
			var adresstypen = GetCheckedAdresstypen();
			// The order follows the list items, not the order of the value that was set. With
			// nothing checked, the result is an empty string.
			return string.Join(delimiter.ToString(), adresstypen);
		}

		private string[] GetCheckedAdresstypen()
		{
			return checkedListBoxAdresstypen.Items
				.Where(item => item.CheckState == CheckState.Checked)
				.Select(item => (string)item.Tag)
				.ToArray();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.popupContainerControlAdresstypen = new DevExpress.XtraEditors.PopupContainerControl();
			this.checkedListBoxAdresstypen = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControlAdresstypen)).BeginInit();
			this.popupContainerControlAdresstypen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxAdresstypen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.popupContainerControlAdresstypen);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(1364, 1111);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// popupContainerControlAdresstypen
			// 
			this.popupContainerControlAdresstypen.Controls.Add(this.checkedListBoxAdresstypen);
			this.popupContainerControlAdresstypen.Location = new System.Drawing.Point(120, 142);
			this.popupContainerControlAdresstypen.Name = "popupContainerControlAdresstypen";
			this.popupContainerControlAdresstypen.Size = new System.Drawing.Size(198, 372);
			this.popupContainerControlAdresstypen.TabIndex = 4;
			// 
			// checkedListBoxAdresstypen
			// 
			this.checkedListBoxAdresstypen.CheckOnClick = true;
			this.checkedListBoxAdresstypen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkedListBoxAdresstypen.Location = new System.Drawing.Point(0, 0);
			this.checkedListBoxAdresstypen.Name = "checkedListBoxAdresstypen";
			this.checkedListBoxAdresstypen.Size = new System.Drawing.Size(198, 372);
			this.checkedListBoxAdresstypen.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(1364, 1111);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// AdresstypenPopupControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "AdresstypenPopupControl";
			this.Size = new System.Drawing.Size(1364, 1111);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControlAdresstypen)).EndInit();
			this.popupContainerControlAdresstypen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxAdresstypen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
