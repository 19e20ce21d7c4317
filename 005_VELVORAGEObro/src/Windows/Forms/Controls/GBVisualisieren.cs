/*
 * Shows a map for the VisualisierenController and lets the user pick its provider, map type and
 * zoom. The constructor connects the provider buttons, map-type buttons and zoom bar to the
 * controller through initializer objects. Settings packs the base settings with provider, map type
 * and zoom into one array and keeps a cached copy. Before the controller switches Umkreissuche
 * mode the form's settings are saved, and after the switch they are restored, so the cache carries
 * the normal view's values across the search. Printing writes a JPEG snapshot and an HTML page to
 * the temp folder and can open the page.
 */
#region Using Directives

using DevExpress.Utils.Menu;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Ressource;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Web;

#endregion Using Directives

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBVisualisieren : GBControl
    {
        #region Constructors

        /// <summary>
        /// Holds the last settings array seen outside Umkreissuche mode; it stays null until the
        /// getter or setter runs in that mode.
        /// </summary>
        private object[] auftragsVisualisierungsSettingsCache; // cache für Auftrags-Visualisierungs-Einstellungen
        /// <summary>
        /// Array layout: [0] base settings, [1] AvailableMapsProvider, [2] MapTypes, [3] zoom as
        /// double; the setter casts by these positions, so the getter's order must match.
        /// </summary>
        public override object Settings
        {
            get
            {
                // In Umkreissuche mode the getter returns the cached array instead of the live map
                // state, so a save during the search stores the normal view's values; it returns
                // null if nothing was cached yet.
                auftragsVisualisierungsSettingsCache = controller.IsUmkreissuche ? auftragsVisualisierungsSettingsCache
                    : new object[] { base.Settings, controller.SelectedProvider, controller.SelectedMapType, controller.MapController.Zoom };
                return auftragsVisualisierungsSettingsCache;
            }
            set
            {
                object[] settingsObjects = value as object[];
                // Only outside Umkreissuche mode is the incoming array cached, so settings
                // restored during the search leave the cached normal values untouched.
                if (!controller.IsUmkreissuche)
                {
                    auftragsVisualisierungsSettingsCache = settingsObjects;
                }

                // A value that is not an object array, including null, goes unchanged to the base
                // class; an array shorter than four or with other element types throws on the
                // indexed casts.
                if (settingsObjects != null)
                {
                    base.Settings = settingsObjects[0];
                    controller.SelectedProvider = (AvailableMapsProvider)settingsObjects[1];
                    controller.SelectedMapType = (MapTypes)settingsObjects[2];
                    controller.SetInitZoom((double)settingsObjects[3]);
                }
                else
                {
                    base.Settings = value;
                }
            }
        }


        public VisualisierenController VisualisierenController
        {
            get
            {
                return controller;
            }
        }
        #endregion Constructors

        private VisualisierenController controller = null;
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            // Requires the control to be hosted on a form, since the result of FindForm is
            // dereferenced to set the icon.
            this.FindForm().Icon = new Icon(((Assembly)typeof(Icons32).Assembly).GetManifestResourceStream("VELVORA.Ressource.Icons.Maps.ico"));

        }
        public GBVisualisieren(VisualisierenController controller)
        {
            InitializeComponent();

            // In the designer the controller stays null and no events or initializers are wired,
            // so only the layout is shown.
            if (DesignMode) { return; }
            this.controller = controller;
            // Event Bindings
            this.controller.IsUmkreissucheChanging += (_, __) =>
            {
                // Throws if the control is not hosted in a VELVORAForm.
                VELVORAForm f = (VELVORAForm)FindForm();
                // Einstellungen speichern bei Umschalten auf Umkreissuche (mit Parametern aus dieser Suche)
                if (this.controller.IsLoaded)
                {
                    // Runs before the mode flips, so the Settings getter still reads the current
                    // mode; leaving normal mode this builds and caches the live map state.
                    f.SettingsController?.Save();
                }

            };
            this.controller.IsUmkreissucheChanged += (_, __) =>
            {
                // After the flip, Restore feeds saved settings back through the Settings setter,
                // which caches them only when the new mode is not Umkreissuche.
                VELVORAForm f = (VELVORAForm)FindForm();
                // nach Umschalten auf Umkreissuche alle Einstellungen (Umkreiskriterien) laden...

                // ...ansonsten die im Cache gespeicherten laden:
                f.SettingsController?.Restore();
            };
            this.controller.ShowVisualisierung += (_, __) =>
            {
                FindForm().BringToFront();
            };
            // Konfiguration der Daten
            if (ContextMenu != null) { ContextMenu.MenuItems.Clear(); }
            // The initializer instances are not stored; each receives its control and values
            // through its constructor.
            new ZoomTrackBarGMapInitializer(zoomTrackBarControl, map);
            new GMapInitializer(map, VisualisierenController);
            new MapDetailInitializer(map);
            // The provider buttons share GroupIndex 0, so checking one unchecks the others; each
            // is paired with its enum value and the controller's ProviderCommand.
            new ProviderButtonInitializer(checkButtonOsm, AvailableMapsProvider.Osm, this.controller.ProviderCommand, this.controller);
            new ProviderButtonInitializer(checkButtonGoogle, AvailableMapsProvider.Google, this.controller.ProviderCommand, this.controller);
            new ProviderButtonInitializer(checkButtonBing, AvailableMapsProvider.Bing, this.controller.ProviderCommand, this.controller);
            // The map-type buttons form a second group (GroupIndex 1), independent of the provider
            // choice.
            new MapTypeButtonInitializer(checkButtonStandard, VELVORA.GEObüro.GeoMap.MapTypes.Default, this.controller.MapTypeCommand, this.controller);
            new MapTypeButtonInitializer(checkButtonSatellit, VELVORA.GEObüro.GeoMap.MapTypes.Satellit, this.controller.MapTypeCommand, this.controller);
            new MapTypeButtonInitializer(checkButtonHybrit, VELVORA.GEObüro.GeoMap.MapTypes.Hybrid, this.controller.MapTypeCommand, this.controller);
            new MapTypeButtonInitializer(checkButtonTerrain, VELVORA.GEObüro.GeoMap.MapTypes.Terrain, this.controller.MapTypeCommand, this.controller);
        }
        #region Methods

        public override void OnAktualisieren()
        {
            VisualisierenController.ReloadMap();
        }


        protected override void DoPrint(bool voransicht)
        {

            // A fixed file name in the temp folder, so each print overwrites the previous preview
            // and snapshot.
            string Datei = Path.Combine(GEObüroMain.TempVerzeichnis, "voransicht.htm");
            // map
            string image = Path.Combine(Path.GetDirectoryName(Datei), $"{Path.GetFileNameWithoutExtension(Datei)}.jpg");
            map.Map.ToImage().Save(image, ImageFormat.Jpeg);
            // Only the file name goes into the HTML, so the img src resolves relative to the
            // page's own folder.
            image = Path.GetFileName(image);

            //save text
            string absPfadToCss = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\");
            string HTMLText = $@"
<HTML><HEAD>
<link rel=""stylesheet"" href=""file:///{HttpUtility.HtmlEncode(absPfadToCss.Replace('\\', '/'))}geobuero.css"">
<link rel=""stylesheet"" href=""file:///{HttpUtility.HtmlEncode(absPfadToCss.Replace('\\', '/'))}geo_kunden.css"">
</head>
<body>
<TABLE class=""titel"">
<TR class=""titel""> 
	<TD class=""titel"">
		<h1>Visualisierung</h1>
	</TD>
	<TD class=""titel"" rowspan=""2"" width=""220"">{DateTime.Now}&nbsp;<br>
	</TD>
</TR>
<TR>
	<td colspan=2>
		<img src=""{image}"" width=""100%"">
	</td>
</TR>
</TABLE>
</BODY></HTML>";

            if (File.Exists(Datei))
            {
                File.Delete(Datei);
            }

            File.WriteAllText(Datei, HTMLText);
            // The non-short-circuit & evaluates both operands; the page is opened with its default
            // program only when a preview was requested.
            if (File.Exists(Datei) & voransicht) // Vorschau falls gewünscht
            {
                System.Diagnostics.Process.Start(Datei);
            }
        }
        #endregion Methods

        private DevExpress.XtraEditors.ZoomTrackBarControl zoomTrackBarControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.CheckButton checkButtonOsm;
        private DevExpress.XtraEditors.CheckButton checkButtonGoogle;
        private DevExpress.XtraEditors.CheckButton checkButtonBing;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.CheckButton checkButtonHybrit;
        private DevExpress.XtraEditors.CheckButton checkButtonStandard;
        private DevExpress.XtraEditors.CheckButton checkButtonSatellit;
        private DevExpress.XtraEditors.CheckButton checkButtonTerrain;
        private VELVORA.GEObüro.GeoMap.GeoMapControl map;
        private DevExpress.Utils.ImageCollection imageCollection1;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.StyleController styleController1;

        #region Component Designer generated code

        /// <summary>
        /// Osm and Standard start checked, matching the default provider and map type; the map
        /// starts at zoom 3 with a maximum of 20.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBVisualisieren));
            this.map = new VELVORA.GEObüro.GeoMap.GeoMapControl();
            this.zoomTrackBarControl = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.checkButtonOsm = new DevExpress.XtraEditors.CheckButton();
            this.styleController1 = new DevExpress.XtraEditors.StyleController(this.components);
            this.checkButtonGoogle = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonBing = new DevExpress.XtraEditors.CheckButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.checkButtonHybrit = new DevExpress.XtraEditors.CheckButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.checkButtonStandard = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonSatellit = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonTerrain = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControl.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // map
            // 
            this.map.CurrentMarker = null;
            resources.ApplyResources(this.map, "map");
            this.map.MaxZoom = 20;
            this.map.Name = "map";
            this.map.Zoom = 3D;
            // 
            // zoomTrackBarControl
            // 
            resources.ApplyResources(this.zoomTrackBarControl, "zoomTrackBarControl");
            this.zoomTrackBarControl.Name = "zoomTrackBarControl";
            this.zoomTrackBarControl.Properties.Middle = 5;
            this.zoomTrackBarControl.Properties.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("zoomTrackBarControl.Properties.Orientation")));
            this.zoomTrackBarControl.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.zoomTrackBarControl.Properties.ShowValueToolTip = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.checkButtonOsm, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkButtonGoogle, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkButtonBing, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // checkButtonOsm
            // 
            this.checkButtonOsm.Checked = true;
            this.checkButtonOsm.GroupIndex = 0;
            this.checkButtonOsm.Image = ((System.Drawing.Image)(resources.GetObject("checkButtonOsm.Image")));
            this.checkButtonOsm.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.checkButtonOsm, "checkButtonOsm");
            this.checkButtonOsm.Name = "checkButtonOsm";
            this.checkButtonOsm.StyleController = this.styleController1;
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.SkinName = "Seven Classic";
            // 
            // checkButtonGoogle
            // 
            this.checkButtonGoogle.GroupIndex = 0;
            this.checkButtonGoogle.Image = ((System.Drawing.Image)(resources.GetObject("checkButtonGoogle.Image")));
            this.checkButtonGoogle.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.checkButtonGoogle, "checkButtonGoogle");
            this.checkButtonGoogle.Name = "checkButtonGoogle";
            this.checkButtonGoogle.StyleController = this.styleController1;
            this.checkButtonGoogle.TabStop = false;
            // 
            // checkButtonBing
            // 
            this.checkButtonBing.GroupIndex = 0;
            this.checkButtonBing.Image = ((System.Drawing.Image)(resources.GetObject("checkButtonBing.Image")));
            this.checkButtonBing.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.checkButtonBing, "checkButtonBing");
            this.checkButtonBing.Name = "checkButtonBing";
            this.checkButtonBing.StyleController = this.styleController1;
            this.checkButtonBing.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.checkButtonHybrit, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkButtonStandard, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkButtonSatellit, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkButtonTerrain, 2, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // checkButtonHybrit
            // 
            this.checkButtonHybrit.GroupIndex = 1;
            this.checkButtonHybrit.ImageIndex = 1;
            this.checkButtonHybrit.ImageList = this.imageCollection1;
            resources.ApplyResources(this.checkButtonHybrit, "checkButtonHybrit");
            this.checkButtonHybrit.Name = "checkButtonHybrit";
            this.checkButtonHybrit.StyleController = this.styleController1;
            this.checkButtonHybrit.TabStop = false;
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "11949975131745602844package_games_strategy.svg.thumb.png");
            this.imageCollection1.Images.SetKeyName(1, "1195430727372284989eady_Treasure_Map.svg.thumb.png");
            this.imageCollection1.Images.SetKeyName(2, "satellit.png");
            this.imageCollection1.Images.SetKeyName(3, "1194989189965813638mountain_-_rpg_map_elem_04.svg.thumb.png");
            // 
            // checkButtonStandard
            // 
            this.checkButtonStandard.Checked = true;
            this.checkButtonStandard.GroupIndex = 1;
            this.checkButtonStandard.ImageIndex = 0;
            this.checkButtonStandard.ImageList = this.imageCollection1;
            resources.ApplyResources(this.checkButtonStandard, "checkButtonStandard");
            this.checkButtonStandard.Name = "checkButtonStandard";
            this.checkButtonStandard.StyleController = this.styleController1;
            // 
            // checkButtonSatellit
            // 
            this.checkButtonSatellit.GroupIndex = 1;
            this.checkButtonSatellit.ImageIndex = 2;
            this.checkButtonSatellit.ImageList = this.imageCollection1;
            this.checkButtonSatellit.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.checkButtonSatellit, "checkButtonSatellit");
            this.checkButtonSatellit.Name = "checkButtonSatellit";
            this.checkButtonSatellit.StyleController = this.styleController1;
            this.checkButtonSatellit.TabStop = false;
            // 
            // checkButtonTerrain
            // 
            this.checkButtonTerrain.GroupIndex = 1;
            this.checkButtonTerrain.ImageIndex = 3;
            this.checkButtonTerrain.ImageList = this.imageCollection1;
            resources.ApplyResources(this.checkButtonTerrain, "checkButtonTerrain");
            this.checkButtonTerrain.Name = "checkButtonTerrain";
            this.checkButtonTerrain.StyleController = this.styleController1;
            this.checkButtonTerrain.TabStop = false;
            // 
            // GBVisualisieren
            // 
            this.Controls.Add(this.map);
            this.Controls.Add(this.zoomTrackBarControl);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GBVisualisieren";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarControl)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// When called from Dispose, the map control is disposed explicitly before the base class
        /// releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                map.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Component Designer generated code
    }
}
