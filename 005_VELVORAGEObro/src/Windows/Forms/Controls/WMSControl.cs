/*
 * Shows a WMS map image centred on a Rechtswert/Hochwert coordinate pair, with a combo box to
 * choose one of the WMS configurations from GEObüroMain.GBEinstellungen.WMSDataSet and two zoom
 * buttons. Setting SelectedWMSName, Rechtswert or Hochwert calls RefreshWmsPicture, which copies
 * the chosen configuration into the picture box, builds a square bounding box around the
 * coordinate and requests the image. The combo box is only filled on the first Load, so before
 * that standardWMSItem is null and any name given to SelectedWMSName falls back to null. The zoom
 * buttons change that bounding box through the shared zoomX/zoomY fields, and every refresh resets
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Net;
using System.Linq;
using VELVORA.GEObüro.Data;
using Wms.Client;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Controls;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Windows.Forms.Components;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class WMSControl : GBControl
    {
        private VELVORA.Core.Forms.Controls.GBButton buttonVergrößern;
        private VELVORA.Core.Forms.Controls.GBButton buttonVerkleinern;
        private WMSPictureBox wmsPictureBox1;

        /// <summary>
        /// Half the width and height of the box shown in wmsPictureBox1. The zoom handlers keep
        /// MaxX - MinX equal to 2 * zoomX, and the same holds for Y.
        /// </summary>
        private double zoomX;
        private double zoomY;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// The coordinate fields are the centre of the map box; while either is null, no image is
        /// requested.
        /// </summary>
        private string selectedWMSName;
        private double? rechtswert;
        private double? hochwert;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl GBControlConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditWmsEinstellung;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// First configuration name from the settings; names that are not in the combo box are
        /// replaced by it.
        /// </summary>
        private string standardWMSItem;

        /// <summary>
        /// Gets or sets the name of the selected WMS.
        /// </summary>
        /// <value>
        /// The name of the selected WMS.
        /// </value>
        public string SelectedWMSName
        {
            get
            {
                return selectedWMSName;
            }
            set
            {
                // A null value always passes this check, so assigning null reapplies the fallback
                // name and raises the event again. selectedWMSName is set before EditValue, so a
                // call that comes back through ComboBoxEditWmsEinstellung_EditValueChanging finds
                // an equal name and stops there.
                if (value == null || selectedWMSName != value)
                {
                    selectedWMSName = comboBoxEditWmsEinstellung.Properties.Items.Contains(value) ? value : standardWMSItem;
                    comboBoxEditWmsEinstellung.EditValue = selectedWMSName;
                    OnSelectedWmsNameChanged(selectedWMSName);
                    RefreshWmsPicture();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Rechtswert.
        /// </summary>
        /// <value>
        /// The Rechtswert, or <c>null</c> if there is none.
        /// </value>
        public double? Rechtswert
        {
            get
            {
                return rechtswert;
            }
            set
            {
                // Assigning the same value, including null to null, does nothing; setting null
                // hides the picture on the next refresh.
                if (rechtswert != value)
                {
                    rechtswert = value;
                    RefreshWmsPicture();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Hochwert.
        /// </summary>
        /// <value>
        /// The Hochwert, or <c>null</c> if there is none.
        /// </value>
        public double? Hochwert
        {
            get
            {
                return hochwert;
            }
            set
            {
                if (hochwert != value)
                {
                    hochwert = value;
                    RefreshWmsPicture();
                }
            }
        }

        /// <summary>
        /// Occurs when [selected WMS name changed].
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs<string>> SelectedWMSNameChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMSControl"/> class.
        /// </summary>
        public WMSControl()
        {
            // The proxy goes to Retriever before any image is requested, and only when
            // CreateWebProxy returns one.
            System.Net.WebProxy proxy = VELVORA.GEObüro.Net.WebProxy.CreateWebProxy();
            if (proxy != null)
            {
                Retriever.Proxy = proxy;
            }
            this.InitializeComponent();

            // The "GEObüroMain" strip is added only when its first image is missing; indices 106
            // and 105 below point into that strip.
            if (ImageListManager.GetImageIndex("GEObüroMain", 0) == -1)
            {
                ImageListManager.AddStrip("GEObüroMain");
            }
            ImageListManager.GetImageIndex("GEObüroMain", 0);
            this.buttonVergrößern.ImageList = ImageListManager.ImageList;
            this.buttonVergrößern.ImageIndex = 106;
            this.buttonVerkleinern.ImageList = ImageListManager.ImageList;
            this.buttonVerkleinern.ImageIndex = 105;
            // Init reads settings and access rights, so it waits until Load. The handler removes
            // itself, so Init runs once.
            Load += WMSControl_Load_Init;
        }

        private void WMSControl_Load_Init(object sender, EventArgs e)
        {
            Load -= WMSControl_Load_Init;
            this.Init();
        }

        private bool HasSpeichernRecht()
        {
            // Only the save right on "Auftrag_Grafik" decides whether the combo box is editable.
            var zugriff = GEObüroMain.getZugriffsRecht("Auftrag_Grafik", true);
            return zugriff.Speichern.Erlaubt;
        }

        private void Init()
        {
            this.comboBoxEditWmsEinstellung.Properties.Items.Clear();

            // First() throws InvalidOperationException if WMSDataSet has no entries.
            var items = from o in GEObüroMain.GBEinstellungen.WMSDataSet
                select o.Name;
            //Ersten Default Wert merken für bei Ungültigkeit.
            this.standardWMSItem = items.First();
            this.comboBoxEditWmsEinstellung.Properties.Items.AddRange(items.ToArray());
            comboBoxEditWmsEinstellung.EditValueChanging += ComboBoxEditWmsEinstellung_EditValueChanging;

            comboBoxEditWmsEinstellung.ReadOnly = !HasSpeichernRecht();
        }

        /// <summary>
        /// Handles a choice made in the combo box and passes it on to the SelectedWMSName setter.
        /// </summary>
        private void ComboBoxEditWmsEinstellung_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // This compares object references, so only a change to the same object returns here.
            if (e.NewValue == e.OldValue) return;
            // The handler is unsubscribed while it sets EditValue itself, so that assignment does
            // not run this handler again.
            comboBoxEditWmsEinstellung.EditValueChanging -= ComboBoxEditWmsEinstellung_EditValueChanging;
            comboBoxEditWmsEinstellung.EditValue = e.NewValue;
            comboBoxEditWmsEinstellung.EditValueChanging += ComboBoxEditWmsEinstellung_EditValueChanging;

            // Going through the setter applies the fallback, raises SelectedWMSNameChanged and
            // refreshes the image.
            SelectedWMSName = (comboBoxEditWmsEinstellung.EditValue as string);
        }

        /// <summary>
        /// Fires the <see cref="SelectedWMSNameChanged" /> event.
        /// </summary>
        /// <param name="wmsName">Name of the new selected WMS.</param>
        protected virtual void OnSelectedWmsNameChanged(string wmsName)
        {
            SelectedWMSNameChanged?.Invoke(this, new SelectionChangedEventArgs<string>(wmsName));
        }

        private void RefreshWmsPicture()
        {
            // The image needs both coordinates and a configuration with the selected name;
            // otherwise the picture is hidden and the zoom buttons are disabled.
            if (this.rechtswert.HasValue && this.hochwert.HasValue
                && GEObüroMain.GBEinstellungen.WMSDataSet.Any(o => o.Name == SelectedWMSName))
            {
                // The condition above ensures the selected name is in the settings.
                var wmsSetup = GEObüroMain.GBEinstellungen.WMSDataSet.First(o => o.Name == SelectedWMSName);
                var r = this.rechtswert.Value;
                var h = this.hochwert.Value;
                this.wmsPictureBox1.LayerName = wmsSetup.LayerName;
                this.wmsPictureBox1.SRS = wmsSetup.Srs;                             // epsg code for coordinate system (4326 is Lat/Lon)
                // Resets any zoom. Example: r = 1000 and AusschnittBreite = 600 give zoom 300,
                // MinX 700 and MaxX 1300, and the same span in Y around h.
                this.zoomX = this.zoomY = wmsSetup.AusschnittBreite / 2;
                this.wmsPictureBox1.MinX = r - this.zoomX;
                this.wmsPictureBox1.MaxX = r + this.zoomX;
                this.wmsPictureBox1.MinY = h - this.zoomY;
                this.wmsPictureBox1.MaxY = h + this.zoomY;
                this.wmsPictureBox1.ImageFormat = wmsSetup.ImageFormat;
                this.wmsPictureBox1.WMSVersion = wmsSetup.WmsVersion;
                this.wmsPictureBox1.URL = wmsSetup.Url;
                // All request properties are set above before the image is fetched.
                this.wmsPictureBox1.GetImage();

                this.wmsPictureBox1.Visible = true;
                this.buttonVergrößern.Enabled = true;
                this.buttonVerkleinern.Enabled = true;
                this.buttonVergrößern.Refresh();
                this.buttonVerkleinern.Refresh();
            }
            else
            {
                this.wmsPictureBox1.Visible = false;
                this.buttonVergrößern.Enabled = false;
                this.buttonVerkleinern.Enabled = false;
                this.buttonVergrößern.Refresh();
                this.buttonVerkleinern.Refresh();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WMSControl));
            this.buttonVergrößern = new VELVORA.Core.Forms.Controls.GBButton();
            this.GBControlConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.comboBoxEditWmsEinstellung = new DevExpress.XtraEditors.ComboBoxEdit();
            this.wmsPictureBox1 = new Wms.Client.WMSPictureBox();
            this.buttonVerkleinern = new VELVORA.Core.Forms.Controls.GBButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditWmsEinstellung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmsPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonVergrößern
            // 
            this.buttonVergrößern.Appearance.Options.UseTextOptions = true;
            this.buttonVergrößern.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.buttonVergrößern.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.buttonVergrößern, "buttonVergrößern");
            this.buttonVergrößern.Name = "buttonVergrößern";
            this.buttonVergrößern.StyleController = this.GBControlConvertedLayout;
            this.toolTip1.SetToolTip(this.buttonVergrößern, resources.GetString("buttonVergrößern.ToolTip"));
            this.buttonVergrößern.UseVisualStyleBackColor = false;
            this.buttonVergrößern.Click += new System.EventHandler(this.buttonVergrößern_Click);
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.Controls.Add(this.comboBoxEditWmsEinstellung);
            this.GBControlConvertedLayout.Controls.Add(this.wmsPictureBox1);
            this.GBControlConvertedLayout.Controls.Add(this.buttonVerkleinern);
            this.GBControlConvertedLayout.Controls.Add(this.buttonVergrößern);
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.Name = "GBControlConvertedLayout";
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1889, 597, 250, 350);
            this.GBControlConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // comboBoxEditWmsEinstellung
            // 
            resources.ApplyResources(this.comboBoxEditWmsEinstellung, "comboBoxEditWmsEinstellung");
            this.comboBoxEditWmsEinstellung.Name = "comboBoxEditWmsEinstellung";
            this.comboBoxEditWmsEinstellung.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditWmsEinstellung.Properties.Buttons"))))});
            this.comboBoxEditWmsEinstellung.StyleController = this.GBControlConvertedLayout;
            // 
            // wmsPictureBox1
            // 
            resources.ApplyResources(this.wmsPictureBox1, "wmsPictureBox1");
            this.wmsPictureBox1.ImageFormat = "";
            this.wmsPictureBox1.MaxX = 0D;
            this.wmsPictureBox1.MaxY = 0D;
            this.wmsPictureBox1.MinX = 0D;
            this.wmsPictureBox1.MinY = 0D;
            this.wmsPictureBox1.Name = "wmsPictureBox1";
            this.wmsPictureBox1.SRS = "";
            this.wmsPictureBox1.TabStop = false;
            this.wmsPictureBox1.LayerName = "";
            this.wmsPictureBox1.LayerStyle = "";
            this.wmsPictureBox1.URL = "";
            this.wmsPictureBox1.WMSVersion = "";
            // 
            // buttonVerkleinern
            // 
            this.buttonVerkleinern.Appearance.Options.UseTextOptions = true;
            this.buttonVerkleinern.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.buttonVerkleinern.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.buttonVerkleinern, "buttonVerkleinern");
            this.buttonVerkleinern.Name = "buttonVerkleinern";
            this.buttonVerkleinern.StyleController = this.GBControlConvertedLayout;
            this.toolTip1.SetToolTip(this.buttonVerkleinern, resources.GetString("buttonVerkleinern.ToolTip"));
            this.buttonVerkleinern.UseVisualStyleBackColor = false;
            this.buttonVerkleinern.Click += new System.EventHandler(this.buttonVerkleinern_Click);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(640, 400);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.wmsPictureBox1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem1.Name = "wmsPictureBox1item";
            this.layoutControlItem1.Size = new System.Drawing.Size(620, 356);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.buttonVerkleinern;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(32, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(32, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(32, 24);
            this.layoutControlItem4.Name = "buttonVerkleinernitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(32, 24);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.buttonVergrößern;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(32, 24);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(32, 24);
            this.layoutControlItem5.Name = "buttonVergrößernitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(32, 24);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(339, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(281, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.comboBoxEditWmsEinstellung;
            this.layoutControlItem2.Location = new System.Drawing.Point(64, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(275, 24);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(275, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(275, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(83, 13);
            // 
            // WMSControl
            // 
            this.Controls.Add(this.GBControlConvertedLayout);
            this.Name = "WMSControl";
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditWmsEinstellung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmsPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Zoom in keeps the centre. Example: a width of 600 (zoom 300) becomes zoom 200; each edge
        /// moves in by 100, which gives a width of 400 = 2 * 200.
        /// </summary>
        private void buttonVergrößern_Click(object sender, EventArgs e)
        {
            this.zoomX /= 1.5;
            this.zoomY /= 1.5;

            this.wmsPictureBox1.MinX += this.zoomX / 2;
            this.wmsPictureBox1.MaxX -= this.zoomX / 2;
            this.wmsPictureBox1.MinY += this.zoomY / 2;
            this.wmsPictureBox1.MaxY -= this.zoomY / 2;

            this.wmsPictureBox1.GetImage();
        }

        /// <summary>
        /// Zoom out is the inverse of zoom in. The edges move out first by half the old zoom, then
        /// zoom grows by 1.5. Example: zoom 200, width 400 → edges move out 100 each → width 600,
        /// zoom 300.
        /// </summary>
        private void buttonVerkleinern_Click(object sender, EventArgs e)
        {
            this.wmsPictureBox1.MinX -= this.zoomX / 2;
            this.wmsPictureBox1.MaxX += this.zoomX / 2;
            this.wmsPictureBox1.MinY -= this.zoomY / 2;
            this.wmsPictureBox1.MaxY += this.zoomY / 2;

            this.zoomX *= 1.5;
            this.zoomY *= 1.5;

            this.wmsPictureBox1.GetImage();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // A new image is fetched at the new size. The null check covers size changes raised
            // before InitializeComponent has created the picture box.
            base.OnSizeChanged(e);
            if (this.wmsPictureBox1 != null)
            {
                this.wmsPictureBox1.GetImage();
            }
        }
    }
}
