using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Gauges.Circular;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.ManagementCockpit.Initializer;
using static VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    public class Übersicht : XtraUserControl, GEObüro.IO.IDruckManagement
    {
        public DevExpress.XtraPrinting.IPrintable LayoutÜbersicht => layoutControlÜbersicht;

        public DateRangeController DateRangeController => dateRangeControl.DateRangeController;

        public Übersicht()
        {
            InitializeComponent();
        }

        public void Init(ÜbersichtController übersichtController)
        {
            dateRangeControl.Closed += (s, e) => übersichtController.Load();
            this.übersichtController = übersichtController;

            layoutControlItemUmsatz.Text = string.Format(layoutControlItemUmsatz.Text, DateTime.Now.Year);

            new ArcScaleInitializer(arcScaleComponentUmsatzverlustLohnkosten, gaugeControlUmsatzverlustLohnkosten.Size, GBEinstellungen.ÜbersichtEinstellungen.CriticalValueUmsatzverlustLohnkosten, "C0");
            new ArcScaleInitializer(arcScaleComponentUmsatzverlustStunden, gaugeControlAbrechnungspotentialStunden.Size, GBEinstellungen.ÜbersichtEinstellungen.CriticalValueUmsatzverlustStunden, "F1");
            new ArcScaleInitializer(arcScaleComponentAbrechnungspotentialNebenkosten, gaugeControlAbrechnungspotentialNebenkosten.Size, GBEinstellungen.ÜbersichtEinstellungen.CriticalValueAbrechnungspotentialNebenkosten, "C0");
            new ArcScaleInitializer(arcScaleComponentAbrechnungspotentialStunden, gaugeControlUmsatzverlustStunden.Size, GBEinstellungen.ÜbersichtEinstellungen.CriticalValueAbrechnungspotentialStunden, "C0");

            this.übersichtController.Loaded += übersichtController_Loaded;
            this.übersichtController.Loaded += (s, e) => chartControlFehlendeTagebücher.RefreshData();
            new ChartInitializer(chartControlMitarbeiterHeute, this.übersichtController, this.übersichtController.DataSourceMitarbeiterHeute, new MitarbeiterHeuteSeriesFactory().CreateSeries());
            new ChartInitializer(chartControlMitarbeiterauslastung, this.übersichtController, this.übersichtController.DataSourceMitarbeiterAuslastung, new MitarbeiterAuslastungsSeriesFactory().CreateSeries());
            new MitarbeiterHeuteSeriesColorInitializer(chartControlMitarbeiterHeute);
            new MitarbeiterAuslastungSeriesColorInitializer(chartControlMitarbeiterauslastung);
            new ChartTitleInitializer(chartControlMitarbeiterauslastung);
            new ChartDetailInitializer(chartControlMitarbeiterauslastung);
            new AutoVisibilityControlInitializer(chartControlMitarbeiterauslastung, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.MitarbeiterAuslastung));
            new AutoVisibilityControlInitializer(chartControlFehlendeTagebücher, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.None));
            new AutoVisibilityControlInitializer(chartControlMitarbeiterHeute, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.MitarbeiterHeute));
            new AutoVisibilityControlInitializer(gaugeControlAbrechnungspotentialNebenkosten, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.AbrechnungspotentialNebenkosten));
            new AutoVisibilityControlInitializer(gaugeControlAbrechnungspotentialStunden, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.AbrechnungspotentialStunden));
            new AutoVisibilityControlInitializer(gaugeControlUmsatzverlustLohnkosten, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.Umsatzverluste));
            new AutoVisibilityControlInitializer(gaugeControlUmsatzverlustStunden, () => CreateButtonFor(ÜbersichtController.ÜbersichtsItems.Umsatzverluste));
            new TextEditLinkInitializer(textEditForderung, this.übersichtController, ÜbersichtController.ÜbersichtsItems.Forderung);
            new TextEditLinkInitializer(textEditUmsatz, this.übersichtController, ÜbersichtController.ÜbersichtsItems.Umsatz);
        }


        private void übersichtController_Loaded(object sender, EventArgs e)
        {
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                übersichtController.Loaded -= übersichtController_Loaded;
                AddDataBinding();
                chartControlFehlendeTagebücher.DataSource = übersichtController.DataSourceFehlendeTagebücher;
            }
        }

        private SimpleButton CreateButtonFor(ÜbersichtController.ÜbersichtsItems executionObject)
        {
            var button = new SimpleButton
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Image = Ressource.Icons32.mm_Play_32x32,
                ImageLocation = ImageLocation.MiddleCenter,
                Name = "buttonExecute",
                Size = new System.Drawing.Size(40, 40),
                Visible = false,
                Text = ML.ml.ml_string(112, "Starten"),
            };
            new VELVORA.Core.Forms.Initializer.ButtonCommandInitializer(button, übersichtController.ExecutorCommand);

            übersichtController.ActiveItem = executionObject;
            button.Visible = übersichtController.ExecutorCommand.Enabled;
            return button;
        }

        private void AddDataBinding()
        {
            arcScaleComponentUmsatzverlustLohnkosten.DataBindings.Add("Value", übersichtController, nameof(übersichtController.UmsatzverlustLohnkosten));
            arcScaleComponentUmsatzverlustStunden.DataBindings.Add("Value", übersichtController, nameof(übersichtController.UmsatzverlustStunden));
            arcScaleComponentAbrechnungspotentialNebenkosten.DataBindings.Add("Value", übersichtController, nameof(übersichtController.AbrechnungspotentialNebenkosten));
            arcScaleComponentAbrechnungspotentialStunden.DataBindings.Add("Value", übersichtController, nameof(übersichtController.AbrechnungspotentialStunden));

            textEditForderung.DataBindings.Add("EditValue", übersichtController, nameof(übersichtController.Forderung));
            textEditUmsatz.DataBindings.Add("EditValue", übersichtController, nameof(übersichtController.Umsatz));
        }

        #region IDruckManagement implementation

        public string DruckPfad => System.Windows.Forms.Designer.DesignMode ? "DesignMode" : TempVerzeichnis;

        public int GetDokumentId(string name, string extension)
            => Dokumente.DokumentenManagement.Instance.DokumentRepository.Add(name, extension);

        public void AddDruckAuftrag(int id)
            => GEObüro.IO.DruckManager.Instance.AddDruckAuftrag(id);

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var scaleLabel1 = new ScaleLabel();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Übersicht));
            var arcScaleRange1 = new ArcScaleRange();
            var arcScaleRange2 = new ArcScaleRange();
            var arcScaleRange3 = new ArcScaleRange();
            var scaleLabel2 = new ScaleLabel();
            var arcScaleRange4 = new ArcScaleRange();
            var arcScaleRange5 = new ArcScaleRange();
            var arcScaleRange6 = new ArcScaleRange();
            XYDiagram seriesTemplate1_Diagram = new XYDiagram();
            StackedBarSeriesView seriesTemplate1_View = new StackedBarSeriesView();
            Series series1 = new Series();
            PieSeriesLabel pieSeriesLabel1 = new PieSeriesLabel();
            PieSeriesView pieSeriesView1 = new PieSeriesView();
            PieSeriesLabel seriesTemplate2_Label = new PieSeriesLabel();
            PieSeriesView seriesTemplate2_View = new PieSeriesView();
            SimpleDiagram3D simpleDiagram3D1 = new SimpleDiagram3D();
            Series series2 = new Series();
            Pie3DSeriesLabel pie3DSeriesLabel1 = new Pie3DSeriesLabel();
            Pie3DSeriesView pie3DSeriesView1 = new Pie3DSeriesView();
            Pie3DSeriesLabel seriesTemplate3_Label = new Pie3DSeriesLabel();
            Pie3DSeriesView seriesTemplate3_View = new Pie3DSeriesView();
            var scaleLabel3 = new ScaleLabel();
            var arcScaleRange7 = new ArcScaleRange();
            var arcScaleRange8 = new ArcScaleRange();
            var arcScaleRange9 = new ArcScaleRange();
            var scaleLabel4 = new ScaleLabel();
            var arcScaleRange10 = new ArcScaleRange();
            var arcScaleRange11 = new ArcScaleRange();
            var arcScaleRange12 = new ArcScaleRange();
            var linearScaleRange1 = new LinearScaleRange();
            var linearScaleRange2 = new LinearScaleRange();
            var linearScaleRange3 = new LinearScaleRange();
            var arcScaleRange13 = new ArcScaleRange();
            var arcScaleRange14 = new ArcScaleRange();
            var arcScaleRange15 = new ArcScaleRange();
            this.gaugeControlUmsatzverlustLohnkosten = new GaugeControl();
            this.circularGaugeUmsatzverlustLohnkosten = new CircularGauge();
            this.arcScaleBackgroundLayerComponent1 = new ArcScaleBackgroundLayerComponent();
            this.arcScaleComponentUmsatzverlustLohnkosten = new ArcScaleComponent();
            this.arcScaleNeedleComponent1 = new ArcScaleNeedleComponent();
            this.arcScaleSpindleCapComponent1 = new ArcScaleSpindleCapComponent();
            this.gaugeControlUmsatzverlustStunden = new GaugeControl();
            this.circularGaugeUmsatzverlustStunden = new CircularGauge();
            this.arcScaleBackgroundLayerComponent5 = new ArcScaleBackgroundLayerComponent();
            this.arcScaleComponentUmsatzverlustStunden = new ArcScaleComponent();
            this.arcScaleNeedleComponent5 = new ArcScaleNeedleComponent();
            this.arcScaleSpindleCapComponent5 = new ArcScaleSpindleCapComponent();
            this.layoutControlÜbersicht = new LayoutControl();
            this.chartControlFehlendeTagebücher = new ChartControl();
            this.chartControlMitarbeiterauslastung = new ChartControl();
            this.chartControlMitarbeiterHeute = new ChartControl();
            this.textEditForderung = new TextEdit();
            this.textEditUmsatz = new TextEdit();
            this.dateRangeControl = new DateRangeControl();
            this.gaugeControlAbrechnungspotentialStunden = new GaugeControl();
            this.circularGaugeAbrechnungspotentialStunden = new CircularGauge();
            this.arcScaleBackgroundLayerComponent4 = new ArcScaleBackgroundLayerComponent();
            this.arcScaleComponentAbrechnungspotentialStunden = new ArcScaleComponent();
            this.arcScaleNeedleComponent4 = new ArcScaleNeedleComponent();
            this.arcScaleSpindleCapComponent4 = new ArcScaleSpindleCapComponent();
            this.gaugeControlAbrechnungspotentialNebenkosten = new GaugeControl();
            this.circularGaugeAbrechnungspotentialNebenkosten = new CircularGauge();
            this.arcScaleBackgroundLayerComponent2 = new ArcScaleBackgroundLayerComponent();
            this.arcScaleComponentAbrechnungspotentialNebenkosten = new ArcScaleComponent();
            this.arcScaleNeedleComponent3 = new ArcScaleNeedleComponent();
            this.arcScaleSpindleCapComponent2 = new ArcScaleSpindleCapComponent();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlGroup4 = new LayoutControlGroup();
            this.layoutControlItem11 = new LayoutControlItem();
            this.layoutControlGroup6 = new LayoutControlGroup();
            this.layoutControlItem12 = new LayoutControlItem();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlGroup7 = new LayoutControlGroup();
            this.layoutControlItemUmsatz = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.splitterItem1 = new SplitterItem();
            this.splitterItem2 = new SplitterItem();
            this.layoutControlGroup5 = new LayoutControlGroup();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlGroup8 = new LayoutControlGroup();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.splitterItem3 = new SplitterItem();
            this.splitterItem4 = new SplitterItem();
            this.linearScaleLevelComponentAbrechnungspotentialNebenkosten = new DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleLevelComponent();
            this.linearScaleComponentAbrechnungspotentialNebenkosten = new DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleComponent();
            this.linearScaleBackgroundLayerComponent3 = new DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleBackgroundLayerComponent();
            this.arcScaleBackgroundLayerComponent3 = new ArcScaleBackgroundLayerComponent();
            this.arcScaleComponent2 = new ArcScaleComponent();
            this.arcScaleNeedleComponent2 = new ArcScaleNeedleComponent();
            this.arcScaleSpindleCapComponent3 = new ArcScaleSpindleCapComponent();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeUmsatzverlustLohnkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentUmsatzverlustLohnkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeUmsatzverlustStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentUmsatzverlustStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlÜbersicht)).BeginInit();
            this.layoutControlÜbersicht.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlFehlendeTagebücher)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate1_Diagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate1_View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMitarbeiterauslastung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate2_Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate2_View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMitarbeiterHeute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram3D1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate3_Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate3_View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditForderung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUmsatz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeAbrechnungspotentialStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentAbrechnungspotentialStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeAbrechnungspotentialNebenkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentAbrechnungspotentialNebenkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUmsatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleLevelComponentAbrechnungspotentialNebenkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleComponentAbrechnungspotentialNebenkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleBackgroundLayerComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent3)).BeginInit();
            this.SuspendLayout();
            // 
            // gaugeControlUmsatzverlustLohnkosten
            // 
            this.gaugeControlUmsatzverlustLohnkosten.Gauges.AddRange(new IGauge[] {
            this.circularGaugeUmsatzverlustLohnkosten});
            resources.ApplyResources(this.gaugeControlUmsatzverlustLohnkosten, "gaugeControlUmsatzverlustLohnkosten");
            this.gaugeControlUmsatzverlustLohnkosten.Name = "gaugeControlUmsatzverlustLohnkosten";
            // 
            // circularGaugeUmsatzverlustLohnkosten
            // 
            this.circularGaugeUmsatzverlustLohnkosten.BackgroundLayers.AddRange(new ArcScaleBackgroundLayerComponent[] {
            this.arcScaleBackgroundLayerComponent1});
            this.circularGaugeUmsatzverlustLohnkosten.Bounds = new Rectangle(6, 6, 242, 316);
            this.circularGaugeUmsatzverlustLohnkosten.Name = "circularGaugeUmsatzverlustLohnkosten";
            this.circularGaugeUmsatzverlustLohnkosten.Needles.AddRange(new ArcScaleNeedleComponent[] {
            this.arcScaleNeedleComponent1});
            this.circularGaugeUmsatzverlustLohnkosten.Scales.AddRange(new ArcScaleComponent[] {
            this.arcScaleComponentUmsatzverlustLohnkosten});
            this.circularGaugeUmsatzverlustLohnkosten.SpindleCaps.AddRange(new ArcScaleSpindleCapComponent[] {
            this.arcScaleSpindleCapComponent1});
            // 
            // arcScaleBackgroundLayerComponent1
            // 
            this.arcScaleBackgroundLayerComponent1.ArcScale = this.arcScaleComponentUmsatzverlustLohnkosten;
            this.arcScaleBackgroundLayerComponent1.Name = "bg";
            this.arcScaleBackgroundLayerComponent1.ScaleCenterPos = new PointF2D(0.5F, 0.695F);
            this.arcScaleBackgroundLayerComponent1.ShapeType = (BackgroundLayerShapeType)77;
            this.arcScaleBackgroundLayerComponent1.Size = new SizeF(250F, 179F);
            this.arcScaleBackgroundLayerComponent1.ZOrder = 1000;
            // 
            // arcScaleComponentUmsatzverlustLohnkosten
            // 
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.arcScaleComponentUmsatzverlustLohnkosten.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:#484E5A");
            this.arcScaleComponentUmsatzverlustLohnkosten.Center = new PointF2D(125F, 165F);
            this.arcScaleComponentUmsatzverlustLohnkosten.EndAngle = 0F;
            scaleLabel1.AppearanceText.TextBrush = new SolidBrushObject("Color:Black");
            scaleLabel1.Name = "LabelLohnkosten";
            resources.ApplyResources(scaleLabel1, "scaleLabel1");
            this.arcScaleComponentUmsatzverlustLohnkosten.Labels.AddRange(new ILabel[] {
            scaleLabel1});
            this.arcScaleComponentUmsatzverlustLohnkosten.MajorTickCount = 6;
            this.arcScaleComponentUmsatzverlustLohnkosten.MajorTickmark.FormatString = resources.GetString("arcScaleComponentUmsatzverlustLohnkosten.MajorTickmark.FormatString");
            this.arcScaleComponentUmsatzverlustLohnkosten.MajorTickmark.ShapeOffset = -13F;
            this.arcScaleComponentUmsatzverlustLohnkosten.MajorTickmark.ShapeType = (TickmarkShapeType)67;
            this.arcScaleComponentUmsatzverlustLohnkosten.MajorTickmark.TextOrientation = (LabelOrientation)3;
            this.arcScaleComponentUmsatzverlustLohnkosten.MaxValue = 100F;
            this.arcScaleComponentUmsatzverlustLohnkosten.MinorTickCount = 4;
            this.arcScaleComponentUmsatzverlustLohnkosten.MinorTickmark.ShapeOffset = -9F;
            this.arcScaleComponentUmsatzverlustLohnkosten.MinorTickmark.ShapeType = (TickmarkShapeType)68;
            this.arcScaleComponentUmsatzverlustLohnkosten.Name = "scale1";
            this.arcScaleComponentUmsatzverlustLohnkosten.RadiusX = 98F;
            this.arcScaleComponentUmsatzverlustLohnkosten.RadiusY = 98F;
            arcScaleRange1.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#9EC968");
            arcScaleRange1.EndThickness = 14F;
            arcScaleRange1.EndValue = 33F;
            arcScaleRange1.Name = "Range0";
            arcScaleRange1.ShapeOffset = 0F;
            arcScaleRange1.StartThickness = 14F;
            arcScaleRange2.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#FED96D");
            arcScaleRange2.EndThickness = 14F;
            arcScaleRange2.EndValue = 66F;
            arcScaleRange2.Name = "Range1";
            arcScaleRange2.ShapeOffset = 0F;
            arcScaleRange2.StartThickness = 14F;
            arcScaleRange2.StartValue = 33F;
            arcScaleRange3.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#EF8C75");
            arcScaleRange3.EndThickness = 14F;
            arcScaleRange3.EndValue = 100F;
            arcScaleRange3.Name = "Range2";
            arcScaleRange3.ShapeOffset = 0F;
            arcScaleRange3.StartThickness = 14F;
            arcScaleRange3.StartValue = 66F;
            this.arcScaleComponentUmsatzverlustLohnkosten.Ranges.AddRange(new IRange[] {
            arcScaleRange1,
            arcScaleRange2,
            arcScaleRange3});
            this.arcScaleComponentUmsatzverlustLohnkosten.StartAngle = -180F;
            this.arcScaleComponentUmsatzverlustLohnkosten.Value = 22F;
            // 
            // arcScaleNeedleComponent1
            // 
            this.arcScaleNeedleComponent1.ArcScale = this.arcScaleComponentUmsatzverlustLohnkosten;
            this.arcScaleNeedleComponent1.EndOffset = 3F;
            this.arcScaleNeedleComponent1.Name = "needle";
            this.arcScaleNeedleComponent1.ShapeType = (NeedleShapeType)16;
            this.arcScaleNeedleComponent1.ZOrder = -50;
            // 
            // arcScaleSpindleCapComponent1
            // 
            this.arcScaleSpindleCapComponent1.ArcScale = this.arcScaleComponentUmsatzverlustLohnkosten;
            this.arcScaleSpindleCapComponent1.Name = "circularGauge1_SpindleCap1";
            this.arcScaleSpindleCapComponent1.ShapeType = (SpindleCapShapeType)7;
            this.arcScaleSpindleCapComponent1.Size = new SizeF(25F, 25F);
            this.arcScaleSpindleCapComponent1.ZOrder = -100;
            // 
            // gaugeControlUmsatzverlustStunden
            // 
            this.gaugeControlUmsatzverlustStunden.Gauges.AddRange(new IGauge[] {
            this.circularGaugeUmsatzverlustStunden});
            resources.ApplyResources(this.gaugeControlUmsatzverlustStunden, "gaugeControlUmsatzverlustStunden");
            this.gaugeControlUmsatzverlustStunden.Name = "gaugeControlUmsatzverlustStunden";
            // 
            // circularGaugeUmsatzverlustStunden
            // 
            this.circularGaugeUmsatzverlustStunden.BackgroundLayers.AddRange(new ArcScaleBackgroundLayerComponent[] {
            this.arcScaleBackgroundLayerComponent5});
            this.circularGaugeUmsatzverlustStunden.Bounds = new Rectangle(6, 6, 249, 316);
            this.circularGaugeUmsatzverlustStunden.Name = "circularGaugeUmsatzverlustStunden";
            this.circularGaugeUmsatzverlustStunden.Needles.AddRange(new ArcScaleNeedleComponent[] {
            this.arcScaleNeedleComponent5});
            this.circularGaugeUmsatzverlustStunden.Scales.AddRange(new ArcScaleComponent[] {
            this.arcScaleComponentUmsatzverlustStunden});
            this.circularGaugeUmsatzverlustStunden.SpindleCaps.AddRange(new ArcScaleSpindleCapComponent[] {
            this.arcScaleSpindleCapComponent5});
            // 
            // arcScaleBackgroundLayerComponent5
            // 
            this.arcScaleBackgroundLayerComponent5.ArcScale = this.arcScaleComponentUmsatzverlustStunden;
            this.arcScaleBackgroundLayerComponent5.Name = "bg";
            this.arcScaleBackgroundLayerComponent5.ScaleCenterPos = new PointF2D(0.5F, 0.695F);
            this.arcScaleBackgroundLayerComponent5.ShapeType = (BackgroundLayerShapeType)77;
            this.arcScaleBackgroundLayerComponent5.Size = new SizeF(250F, 179F);
            this.arcScaleBackgroundLayerComponent5.ZOrder = 1000;
            // 
            // arcScaleComponentUmsatzverlustStunden
            // 
            this.arcScaleComponentUmsatzverlustStunden.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustStunden.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustStunden.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustStunden.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentUmsatzverlustStunden.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.arcScaleComponentUmsatzverlustStunden.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:#484E5A");
            this.arcScaleComponentUmsatzverlustStunden.Center = new PointF2D(125F, 165F);
            this.arcScaleComponentUmsatzverlustStunden.EndAngle = 0F;
            scaleLabel2.AppearanceText.TextBrush = new SolidBrushObject("Color:Black");
            scaleLabel2.Name = "LabelStunden";
            resources.ApplyResources(scaleLabel2, "scaleLabel2");
            this.arcScaleComponentUmsatzverlustStunden.Labels.AddRange(new ILabel[] {
            scaleLabel2});
            this.arcScaleComponentUmsatzverlustStunden.MajorTickCount = 6;
            this.arcScaleComponentUmsatzverlustStunden.MajorTickmark.FormatString = resources.GetString("arcScaleComponentUmsatzverlustStunden.MajorTickmark.FormatString");
            this.arcScaleComponentUmsatzverlustStunden.MajorTickmark.ShapeOffset = -13F;
            this.arcScaleComponentUmsatzverlustStunden.MajorTickmark.ShapeType = (TickmarkShapeType)67;
            this.arcScaleComponentUmsatzverlustStunden.MajorTickmark.TextOrientation = (LabelOrientation)3;
            this.arcScaleComponentUmsatzverlustStunden.MaxValue = 100F;
            this.arcScaleComponentUmsatzverlustStunden.MinorTickCount = 4;
            this.arcScaleComponentUmsatzverlustStunden.MinorTickmark.ShapeOffset = -9F;
            this.arcScaleComponentUmsatzverlustStunden.MinorTickmark.ShapeType = (TickmarkShapeType)68;
            this.arcScaleComponentUmsatzverlustStunden.Name = "scale1";
            this.arcScaleComponentUmsatzverlustStunden.RadiusX = 98F;
            this.arcScaleComponentUmsatzverlustStunden.RadiusY = 98F;
            arcScaleRange4.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#9EC968");
            arcScaleRange4.EndThickness = 14F;
            arcScaleRange4.EndValue = 33F;
            arcScaleRange4.Name = "Range0";
            arcScaleRange4.ShapeOffset = 0F;
            arcScaleRange4.StartThickness = 14F;
            arcScaleRange5.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#FED96D");
            arcScaleRange5.EndThickness = 14F;
            arcScaleRange5.EndValue = 66F;
            arcScaleRange5.Name = "Range1";
            arcScaleRange5.ShapeOffset = 0F;
            arcScaleRange5.StartThickness = 14F;
            arcScaleRange5.StartValue = 33F;
            arcScaleRange6.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#EF8C75");
            arcScaleRange6.EndThickness = 14F;
            arcScaleRange6.EndValue = 100F;
            arcScaleRange6.Name = "Range2";
            arcScaleRange6.ShapeOffset = 0F;
            arcScaleRange6.StartThickness = 14F;
            arcScaleRange6.StartValue = 66F;
            this.arcScaleComponentUmsatzverlustStunden.Ranges.AddRange(new IRange[] {
            arcScaleRange4,
            arcScaleRange5,
            arcScaleRange6});
            this.arcScaleComponentUmsatzverlustStunden.StartAngle = -180F;
            this.arcScaleComponentUmsatzverlustStunden.Value = 22F;
            // 
            // arcScaleNeedleComponent5
            // 
            this.arcScaleNeedleComponent5.ArcScale = this.arcScaleComponentUmsatzverlustStunden;
            this.arcScaleNeedleComponent5.EndOffset = 3F;
            this.arcScaleNeedleComponent5.Name = "needle";
            this.arcScaleNeedleComponent5.ShapeType = (NeedleShapeType)16;
            this.arcScaleNeedleComponent5.ZOrder = -50;
            // 
            // arcScaleSpindleCapComponent5
            // 
            this.arcScaleSpindleCapComponent5.ArcScale = this.arcScaleComponentUmsatzverlustStunden;
            this.arcScaleSpindleCapComponent5.Name = "circularGauge1_SpindleCap1";
            this.arcScaleSpindleCapComponent5.ShapeType = (SpindleCapShapeType)7;
            this.arcScaleSpindleCapComponent5.Size = new SizeF(25F, 25F);
            this.arcScaleSpindleCapComponent5.ZOrder = -100;
            // 
            // layoutControlÜbersicht
            // 
            this.layoutControlÜbersicht.AllowCustomization = false;
            this.layoutControlÜbersicht.Controls.Add(this.chartControlFehlendeTagebücher);
            this.layoutControlÜbersicht.Controls.Add(this.chartControlMitarbeiterauslastung);
            this.layoutControlÜbersicht.Controls.Add(this.chartControlMitarbeiterHeute);
            this.layoutControlÜbersicht.Controls.Add(this.textEditForderung);
            this.layoutControlÜbersicht.Controls.Add(this.textEditUmsatz);
            this.layoutControlÜbersicht.Controls.Add(this.dateRangeControl);
            this.layoutControlÜbersicht.Controls.Add(this.gaugeControlAbrechnungspotentialStunden);
            this.layoutControlÜbersicht.Controls.Add(this.gaugeControlUmsatzverlustStunden);
            this.layoutControlÜbersicht.Controls.Add(this.gaugeControlUmsatzverlustLohnkosten);
            this.layoutControlÜbersicht.Controls.Add(this.gaugeControlAbrechnungspotentialNebenkosten);
            resources.ApplyResources(this.layoutControlÜbersicht, "layoutControlÜbersicht");
            this.layoutControlÜbersicht.Name = "layoutControlÜbersicht";
            this.layoutControlÜbersicht.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(124, 320, 250, 350);
            this.layoutControlÜbersicht.Root = this.layoutControlGroup1;
            // 
            // chartControlFehlendeTagebücher
            // 
            this.chartControlFehlendeTagebücher.AppearanceNameSerializable = "Light";
            this.chartControlFehlendeTagebücher.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // 
            // 
            seriesTemplate1_Diagram.AxisX.VisibleInPanesSerializable = "-1";
            seriesTemplate1_Diagram.AxisY.Tickmarks.MinorVisible = false;
            seriesTemplate1_Diagram.AxisY.Title.Text = resources.GetString("resource.Text");
            seriesTemplate1_Diagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            seriesTemplate1_Diagram.AxisY.VisibleInPanesSerializable = "-1";
            seriesTemplate1_Diagram.Rotated = true;
            this.chartControlFehlendeTagebücher.Diagram = seriesTemplate1_Diagram;
            resources.ApplyResources(this.chartControlFehlendeTagebücher, "chartControlFehlendeTagebücher");
            this.chartControlFehlendeTagebücher.Name = "chartControlFehlendeTagebücher";
            this.chartControlFehlendeTagebücher.SeriesDataMember = "DatumText";
            this.chartControlFehlendeTagebücher.SeriesSerializable = new Series[0];
            this.chartControlFehlendeTagebücher.SeriesTemplate.ArgumentDataMember = "AName";
            this.chartControlFehlendeTagebücher.SeriesTemplate.CrosshairLabelPattern = "{S}";
            this.chartControlFehlendeTagebücher.SeriesTemplate.SeriesDataMember = "DatumText";
            this.chartControlFehlendeTagebücher.SeriesTemplate.SeriesPointsSorting = SortingMode.Ascending;
            this.chartControlFehlendeTagebücher.SeriesTemplate.ShowInLegend = false;
            this.chartControlFehlendeTagebücher.SeriesTemplate.ToolTipSeriesPattern = "";
            this.chartControlFehlendeTagebücher.SeriesTemplate.ValueDataMembersSerializable = "Wert";
            this.chartControlFehlendeTagebücher.SeriesTemplate.View = seriesTemplate1_View;
            // 
            // chartControlMitarbeiterauslastung
            // 
            this.chartControlMitarbeiterauslastung.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // 
            // 
            resources.ApplyResources(this.chartControlMitarbeiterauslastung, "chartControlMitarbeiterauslastung");
            this.chartControlMitarbeiterauslastung.Name = "chartControlMitarbeiterauslastung";
            // 
            // 
            // 
            pieSeriesLabel1.TextPattern = "{VP:p0}";
            series1.Label = pieSeriesLabel1;
            series1.View = pieSeriesView1;
            this.chartControlMitarbeiterauslastung.SeriesSerializable = new Series[] {
        series1};
            seriesTemplate2_Label.TextPattern = "{V:n2}";
            this.chartControlMitarbeiterauslastung.SeriesTemplate.Label = seriesTemplate2_Label;
            this.chartControlMitarbeiterauslastung.SeriesTemplate.View = seriesTemplate2_View;
            // 
            // chartControlMitarbeiterHeute
            // 
            simpleDiagram3D1.PerspectiveAngle = 0;
            // 
            // 
            // 
            simpleDiagram3D1.RotationMatrixSerializable = "1;0;0;0;0;0.5;-0.866025403784439;0;0;0.866025403784439;0.5;0;0;0;0;1";
            simpleDiagram3D1.RuntimeRotation = true;
            this.chartControlMitarbeiterHeute.Diagram = simpleDiagram3D1;
            resources.ApplyResources(this.chartControlMitarbeiterHeute, "chartControlMitarbeiterHeute");
            this.chartControlMitarbeiterHeute.Name = "chartControlMitarbeiterHeute";
            // 
            // 
            // 
            pie3DSeriesLabel1.TextPattern = "{V}";
            series2.Label = pie3DSeriesLabel1;
            series2.View = pie3DSeriesView1;
            this.chartControlMitarbeiterHeute.SeriesSerializable = new Series[] {
        series2};
            seriesTemplate3_Label.TextPattern = "{V}";
            this.chartControlMitarbeiterHeute.SeriesTemplate.Label = seriesTemplate3_Label;
            this.chartControlMitarbeiterHeute.SeriesTemplate.View = seriesTemplate3_View;
            // 
            // textEditForderung
            // 
            resources.ApplyResources(this.textEditForderung, "textEditForderung");
            this.textEditForderung.Name = "textEditForderung";
            this.textEditForderung.Properties.AllowFocused = false;
            this.textEditForderung.Properties.Appearance.Font = ((Font)(resources.GetObject("textEditForderung.Properties.Appearance.Font")));
            this.textEditForderung.Properties.Appearance.Options.UseFont = true;
            this.textEditForderung.Properties.Appearance.Options.UseTextOptions = true;
            this.textEditForderung.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textEditForderung.Properties.DisplayFormat.FormatString = "C";
            this.textEditForderung.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.textEditForderung.Properties.ReadOnly = true;
            this.textEditForderung.StyleController = this.layoutControlÜbersicht;
            // 
            // textEditUmsatz
            // 
            resources.ApplyResources(this.textEditUmsatz, "textEditUmsatz");
            this.textEditUmsatz.Name = "textEditUmsatz";
            this.textEditUmsatz.Properties.AllowFocused = false;
            this.textEditUmsatz.Properties.Appearance.Font = ((Font)(resources.GetObject("textEditUmsatz.Properties.Appearance.Font")));
            this.textEditUmsatz.Properties.Appearance.Options.UseFont = true;
            this.textEditUmsatz.Properties.Appearance.Options.UseTextOptions = true;
            this.textEditUmsatz.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.textEditUmsatz.Properties.DisplayFormat.FormatString = "C";
            this.textEditUmsatz.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.textEditUmsatz.Properties.ReadOnly = true;
            this.textEditUmsatz.StyleController = this.layoutControlÜbersicht;
            // 
            // dateRangeControl
            // 
            resources.ApplyResources(this.dateRangeControl, "dateRangeControl");
            this.dateRangeControl.Name = "dateRangeControl";
            this.dateRangeControl.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("dateRangeControl.Properties.Buttons"))))});
            this.dateRangeControl.StyleController = this.layoutControlÜbersicht;
            // 
            // gaugeControlAbrechnungspotentialStunden
            // 
            this.gaugeControlAbrechnungspotentialStunden.Gauges.AddRange(new IGauge[] {
            this.circularGaugeAbrechnungspotentialStunden});
            resources.ApplyResources(this.gaugeControlAbrechnungspotentialStunden, "gaugeControlAbrechnungspotentialStunden");
            this.gaugeControlAbrechnungspotentialStunden.Name = "gaugeControlAbrechnungspotentialStunden";
            // 
            // circularGaugeAbrechnungspotentialStunden
            // 
            this.circularGaugeAbrechnungspotentialStunden.BackgroundLayers.AddRange(new ArcScaleBackgroundLayerComponent[] {
            this.arcScaleBackgroundLayerComponent4});
            this.circularGaugeAbrechnungspotentialStunden.Bounds = new Rectangle(6, 6, 246, 316);
            this.circularGaugeAbrechnungspotentialStunden.Name = "circularGaugeAbrechnungspotentialStunden";
            this.circularGaugeAbrechnungspotentialStunden.Needles.AddRange(new ArcScaleNeedleComponent[] {
            this.arcScaleNeedleComponent4});
            this.circularGaugeAbrechnungspotentialStunden.Scales.AddRange(new ArcScaleComponent[] {
            this.arcScaleComponentAbrechnungspotentialStunden});
            this.circularGaugeAbrechnungspotentialStunden.SpindleCaps.AddRange(new ArcScaleSpindleCapComponent[] {
            this.arcScaleSpindleCapComponent4});
            // 
            // arcScaleBackgroundLayerComponent4
            // 
            this.arcScaleBackgroundLayerComponent4.ArcScale = this.arcScaleComponentAbrechnungspotentialStunden;
            this.arcScaleBackgroundLayerComponent4.Name = "bg";
            this.arcScaleBackgroundLayerComponent4.ShapeType = (BackgroundLayerShapeType)49;
            this.arcScaleBackgroundLayerComponent4.ZOrder = 1000;
            // 
            // arcScaleComponentAbrechnungspotentialStunden
            // 
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceScale.Brush = new SolidBrushObject("Color:#3A3832");
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceScale.Width = 1.5F;
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceTickmarkText.Spacing = new DevExpress.XtraGauges.Core.Base.TextSpacing(2, 2, 2, 2);
            this.arcScaleComponentAbrechnungspotentialStunden.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:#3A3832");
            this.arcScaleComponentAbrechnungspotentialStunden.Center = new PointF2D(125F, 125F);
            this.arcScaleComponentAbrechnungspotentialStunden.EndAngle = 60F;
            scaleLabel3.AppearanceText.TextBrush = new SolidBrushObject("Color:Black");
            scaleLabel3.Name = "LabelPotentialStunden";
            resources.ApplyResources(scaleLabel3, "scaleLabel3");
            this.arcScaleComponentAbrechnungspotentialStunden.Labels.AddRange(new ILabel[] {
            scaleLabel3});
            this.arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.FormatString = resources.GetString("arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.FormatString");
            this.arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.ShapeOffset = -10F;
            this.arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.ShapeType = (TickmarkShapeType)75;
            this.arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.TextOffset = -18F;
            this.arcScaleComponentAbrechnungspotentialStunden.MajorTickmark.TextOrientation = (LabelOrientation)3;
            this.arcScaleComponentAbrechnungspotentialStunden.MaxValue = 100F;
            this.arcScaleComponentAbrechnungspotentialStunden.MinorTickCount = 4;
            this.arcScaleComponentAbrechnungspotentialStunden.MinorTickmark.ShapeOffset = -6F;
            this.arcScaleComponentAbrechnungspotentialStunden.MinorTickmark.ShapeType = (TickmarkShapeType)76;
            this.arcScaleComponentAbrechnungspotentialStunden.Name = "scale1";
            this.arcScaleComponentAbrechnungspotentialStunden.RadiusX = 97F;
            this.arcScaleComponentAbrechnungspotentialStunden.RadiusY = 97F;
            arcScaleRange7.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#96C562");
            arcScaleRange7.EndThickness = 5F;
            arcScaleRange7.EndValue = 33F;
            arcScaleRange7.Name = "Range0";
            arcScaleRange7.ShapeOffset = 6F;
            arcScaleRange7.StartThickness = 5F;
            arcScaleRange8.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#FCD66B");
            arcScaleRange8.EndThickness = 5F;
            arcScaleRange8.EndValue = 66F;
            arcScaleRange8.Name = "Range1";
            arcScaleRange8.ShapeOffset = 6F;
            arcScaleRange8.StartThickness = 5F;
            arcScaleRange8.StartValue = 33F;
            arcScaleRange9.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#EA836D");
            arcScaleRange9.EndThickness = 5F;
            arcScaleRange9.EndValue = 100F;
            arcScaleRange9.Name = "Range2";
            arcScaleRange9.ShapeOffset = 6F;
            arcScaleRange9.StartThickness = 5F;
            arcScaleRange9.StartValue = 66F;
            this.arcScaleComponentAbrechnungspotentialStunden.Ranges.AddRange(new IRange[] {
            arcScaleRange7,
            arcScaleRange8,
            arcScaleRange9});
            this.arcScaleComponentAbrechnungspotentialStunden.StartAngle = -240F;
            this.arcScaleComponentAbrechnungspotentialStunden.Value = 80F;
            // 
            // arcScaleNeedleComponent4
            // 
            this.arcScaleNeedleComponent4.ArcScale = this.arcScaleComponentAbrechnungspotentialStunden;
            this.arcScaleNeedleComponent4.EndOffset = -2F;
            this.arcScaleNeedleComponent4.Name = "needle";
            this.arcScaleNeedleComponent4.ShapeType = (NeedleShapeType)20;
            this.arcScaleNeedleComponent4.StartOffset = -39.5F;
            this.arcScaleNeedleComponent4.ZOrder = -50;
            // 
            // arcScaleSpindleCapComponent4
            // 
            this.arcScaleSpindleCapComponent4.ArcScale = this.arcScaleComponentAbrechnungspotentialStunden;
            this.arcScaleSpindleCapComponent4.Name = "circularGauge5_SpindleCap1";
            this.arcScaleSpindleCapComponent4.ShapeType = (SpindleCapShapeType)9;
            this.arcScaleSpindleCapComponent4.Size = new SizeF(10F, 10F);
            this.arcScaleSpindleCapComponent4.ZOrder = -100;
            // 
            // gaugeControlAbrechnungspotentialNebenkosten
            // 
            this.gaugeControlAbrechnungspotentialNebenkosten.Gauges.AddRange(new IGauge[] {
            this.circularGaugeAbrechnungspotentialNebenkosten});
            resources.ApplyResources(this.gaugeControlAbrechnungspotentialNebenkosten, "gaugeControlAbrechnungspotentialNebenkosten");
            this.gaugeControlAbrechnungspotentialNebenkosten.Name = "gaugeControlAbrechnungspotentialNebenkosten";
            // 
            // circularGaugeAbrechnungspotentialNebenkosten
            // 
            this.circularGaugeAbrechnungspotentialNebenkosten.BackgroundLayers.AddRange(new ArcScaleBackgroundLayerComponent[] {
            this.arcScaleBackgroundLayerComponent2});
            this.circularGaugeAbrechnungspotentialNebenkosten.Bounds = new Rectangle(6, 6, 251, 316);
            this.circularGaugeAbrechnungspotentialNebenkosten.Name = "circularGaugeAbrechnungspotentialNebenkosten";
            this.circularGaugeAbrechnungspotentialNebenkosten.Needles.AddRange(new ArcScaleNeedleComponent[] {
            this.arcScaleNeedleComponent3});
            this.circularGaugeAbrechnungspotentialNebenkosten.Scales.AddRange(new ArcScaleComponent[] {
            this.arcScaleComponentAbrechnungspotentialNebenkosten});
            this.circularGaugeAbrechnungspotentialNebenkosten.SpindleCaps.AddRange(new ArcScaleSpindleCapComponent[] {
            this.arcScaleSpindleCapComponent2});
            // 
            // arcScaleBackgroundLayerComponent2
            // 
            this.arcScaleBackgroundLayerComponent2.ArcScale = this.arcScaleComponentAbrechnungspotentialNebenkosten;
            this.arcScaleBackgroundLayerComponent2.Name = "bg";
            this.arcScaleBackgroundLayerComponent2.ShapeType = (BackgroundLayerShapeType)49;
            this.arcScaleBackgroundLayerComponent2.ZOrder = 1000;
            // 
            // arcScaleComponentAbrechnungspotentialNebenkosten
            // 
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceScale.Brush = new SolidBrushObject("Color:#3A3832");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceScale.Width = 1.5F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceTickmarkText.Spacing = new DevExpress.XtraGauges.Core.Base.TextSpacing(2, 2, 2, 2);
            this.arcScaleComponentAbrechnungspotentialNebenkosten.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:#3A3832");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.Center = new PointF2D(125F, 125F);
            this.arcScaleComponentAbrechnungspotentialNebenkosten.EndAngle = 60F;
            scaleLabel4.AppearanceText.TextBrush = new SolidBrushObject("Color:Black");
            scaleLabel4.Name = "LabelNebenkosten";
            resources.ApplyResources(scaleLabel4, "scaleLabel4");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.Labels.AddRange(new ILabel[] {
            scaleLabel4});
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.FormatString = resources.GetString("arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.FormatString");
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.ShapeOffset = -10F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.ShapeType = (TickmarkShapeType)75;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.TextOffset = -18F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.TextOrientation = (LabelOrientation)3;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MaxValue = 100F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MinorTickCount = 4;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MinorTickmark.ShapeOffset = -6F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.MinorTickmark.ShapeType = (TickmarkShapeType)76;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.Name = "scale1";
            this.arcScaleComponentAbrechnungspotentialNebenkosten.RadiusX = 97F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.RadiusY = 97F;
            arcScaleRange10.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#96C562");
            arcScaleRange10.EndThickness = 5F;
            arcScaleRange10.EndValue = 33F;
            arcScaleRange10.Name = "Range0";
            arcScaleRange10.ShapeOffset = 6F;
            arcScaleRange10.StartThickness = 5F;
            arcScaleRange11.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#FCD66B");
            arcScaleRange11.EndThickness = 5F;
            arcScaleRange11.EndValue = 66F;
            arcScaleRange11.Name = "Range1";
            arcScaleRange11.ShapeOffset = 6F;
            arcScaleRange11.StartThickness = 5F;
            arcScaleRange11.StartValue = 33F;
            arcScaleRange12.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#EA836D");
            arcScaleRange12.EndThickness = 5F;
            arcScaleRange12.EndValue = 100F;
            arcScaleRange12.Name = "Range2";
            arcScaleRange12.ShapeOffset = 6F;
            arcScaleRange12.StartThickness = 5F;
            arcScaleRange12.StartValue = 66F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.Ranges.AddRange(new IRange[] {
            arcScaleRange10,
            arcScaleRange11,
            arcScaleRange12});
            this.arcScaleComponentAbrechnungspotentialNebenkosten.StartAngle = -240F;
            this.arcScaleComponentAbrechnungspotentialNebenkosten.Value = 80F;
            // 
            // arcScaleNeedleComponent3
            // 
            this.arcScaleNeedleComponent3.ArcScale = this.arcScaleComponentAbrechnungspotentialNebenkosten;
            this.arcScaleNeedleComponent3.EndOffset = -2F;
            this.arcScaleNeedleComponent3.Name = "needle";
            this.arcScaleNeedleComponent3.ShapeType = (NeedleShapeType)20;
            this.arcScaleNeedleComponent3.StartOffset = -39.5F;
            this.arcScaleNeedleComponent3.ZOrder = -50;
            // 
            // arcScaleSpindleCapComponent2
            // 
            this.arcScaleSpindleCapComponent2.ArcScale = this.arcScaleComponentAbrechnungspotentialNebenkosten;
            this.arcScaleSpindleCapComponent2.Name = "circularGauge5_SpindleCap1";
            this.arcScaleSpindleCapComponent2.ShapeType = (SpindleCapShapeType)9;
            this.arcScaleSpindleCapComponent2.Size = new SizeF(10F, 10F);
            this.arcScaleSpindleCapComponent2.ZOrder = -100;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlGroup4,
            this.layoutControlGroup6,
            this.layoutControlGroup2,
            this.layoutControlGroup7,
            this.splitterItem1,
            this.splitterItem2,
            this.layoutControlGroup5,
            this.splitterItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new Size(1476, 952);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem11});
            this.layoutControlGroup4.Location = new Point(912, 461);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new Size(560, 487);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.chartControlMitarbeiterauslastung;
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.Location = new Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new Size(536, 445);
            this.layoutControlItem11.TextSize = new Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroup6
            // 
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            this.layoutControlGroup6.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem12});
            this.layoutControlGroup6.Location = new Point(343, 461);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new Size(564, 487);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.chartControlMitarbeiterHeute;
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.Location = new Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new Size(540, 445);
            this.layoutControlItem12.TextSize = new Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup2.Location = new Point(0, 162);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new Size(338, 786);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chartControlFehlendeTagebücher;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(314, 744);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup7
            // 
            resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
            this.layoutControlGroup7.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItemUmsatz,
            this.layoutControlItem10});
            this.layoutControlGroup7.Location = new Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new Size(338, 162);
            // 
            // layoutControlItemUmsatz
            // 
            this.layoutControlItemUmsatz.Control = this.textEditUmsatz;
            resources.ApplyResources(this.layoutControlItemUmsatz, "layoutControlItemUmsatz");
            this.layoutControlItemUmsatz.Location = new Point(0, 0);
            this.layoutControlItemUmsatz.Name = "layoutControlItemUmsatz";
            this.layoutControlItemUmsatz.Size = new Size(314, 60);
            this.layoutControlItemUmsatz.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemUmsatz.TextSize = new Size(159, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.textEditForderung;
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.Location = new Point(0, 60);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new Size(314, 60);
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem10.TextSize = new Size(159, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new Point(338, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new Size(5, 948);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem2, "splitterItem2");
            this.splitterItem2.Location = new Point(343, 456);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new Size(1129, 5);
            // 
            // layoutControlGroup5
            // 
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            this.layoutControlGroup5.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlGroup8,
            this.layoutControlGroup3,
            this.emptySpaceItem1,
            this.splitterItem3});
            this.layoutControlGroup5.Location = new Point(343, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new Size(1129, 456);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.dateRangeControl;
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.Location = new Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new Size(597, 24);
            this.layoutControlItem7.TextSize = new Size(159, 13);
            // 
            // layoutControlGroup8
            // 
            resources.ApplyResources(this.layoutControlGroup8, "layoutControlGroup8");
            this.layoutControlGroup8.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem8});
            this.layoutControlGroup8.Location = new Point(0, 24);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Size = new Size(553, 390);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.gaugeControlAbrechnungspotentialNebenkosten;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new Point(262, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(267, 348);
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new Size(159, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.gaugeControlAbrechnungspotentialStunden;
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.Location = new Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new Size(262, 348);
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem8.TextSize = new Size(159, 13);
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem2});
            this.layoutControlGroup3.Location = new Point(558, 24);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new Size(547, 390);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.gaugeControlUmsatzverlustStunden;
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(265, 348);
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new Size(159, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gaugeControlUmsatzverlustLohnkosten;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new Point(265, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(258, 348);
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new Size(159, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(597, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(508, 24);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // splitterItem3
            // 
            this.splitterItem3.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem3, "splitterItem3");
            this.splitterItem3.Location = new Point(553, 24);
            this.splitterItem3.Name = "splitterItem3";
            this.splitterItem3.Size = new Size(5, 390);
            // 
            // splitterItem4
            // 
            this.splitterItem4.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem4, "splitterItem4");
            this.splitterItem4.Location = new Point(907, 461);
            this.splitterItem4.Name = "splitterItem4";
            this.splitterItem4.Size = new Size(5, 487);
            // 
            // linearScaleLevelComponentAbrechnungspotentialNebenkosten
            // 
            this.linearScaleLevelComponentAbrechnungspotentialNebenkosten.LinearScale = this.linearScaleComponentAbrechnungspotentialNebenkosten;
            this.linearScaleLevelComponentAbrechnungspotentialNebenkosten.Name = "level1";
            this.linearScaleLevelComponentAbrechnungspotentialNebenkosten.ShapeType = (LevelShapeSetType)18;
            this.linearScaleLevelComponentAbrechnungspotentialNebenkosten.ZOrder = -50;
            // 
            // linearScaleComponentAbrechnungspotentialNebenkosten
            // 
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.linearScaleComponentAbrechnungspotentialNebenkosten.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:Black");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.EndPoint = new PointF2D(66F, 38F);
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.FormatString = resources.GetString("linearScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.FormatString");
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.ShapeOffset = -20F;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.ShapeType = (TickmarkShapeType)135;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MajorTickmark.TextOffset = -33F;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MaxValue = 100F;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MinorTickCount = 21;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MinorTickmark.ShapeOffset = -19F;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.MinorTickmark.ShapeType = (TickmarkShapeType)136;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.Name = "scale1";
            linearScaleRange1.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#629B26");
            linearScaleRange1.EndThickness = 4F;
            linearScaleRange1.EndValue = 33F;
            linearScaleRange1.Name = "Range0";
            linearScaleRange1.ShapeOffset = -13F;
            linearScaleRange1.StartThickness = 4F;
            linearScaleRange2.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#E7AE31");
            linearScaleRange2.EndThickness = 4F;
            linearScaleRange2.EndValue = 66F;
            linearScaleRange2.Name = "Range1";
            linearScaleRange2.ShapeOffset = -13F;
            linearScaleRange2.StartThickness = 4F;
            linearScaleRange2.StartValue = 33F;
            linearScaleRange3.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#D6594D");
            linearScaleRange3.EndThickness = 4F;
            linearScaleRange3.EndValue = 100F;
            linearScaleRange3.Name = "Range2";
            linearScaleRange3.ShapeOffset = -13F;
            linearScaleRange3.StartThickness = 4F;
            linearScaleRange3.StartValue = 66F;
            this.linearScaleComponentAbrechnungspotentialNebenkosten.Ranges.AddRange(new IRange[] {
            linearScaleRange1,
            linearScaleRange2,
            linearScaleRange3});
            this.linearScaleComponentAbrechnungspotentialNebenkosten.StartPoint = new PointF2D(66F, 212F);
            this.linearScaleComponentAbrechnungspotentialNebenkosten.Value = 50F;
            // 
            // linearScaleBackgroundLayerComponent3
            // 
            this.linearScaleBackgroundLayerComponent3.LinearScale = this.linearScaleComponentAbrechnungspotentialNebenkosten;
            this.linearScaleBackgroundLayerComponent3.Name = "bg1";
            this.linearScaleBackgroundLayerComponent3.ScaleStartPos = new PointF2D(0.5F, 0.85F);
            this.linearScaleBackgroundLayerComponent3.ShapeType = (BackgroundLayerShapeType)18;
            this.linearScaleBackgroundLayerComponent3.ZOrder = 1000;
            // 
            // arcScaleBackgroundLayerComponent3
            // 
            this.arcScaleBackgroundLayerComponent3.ArcScale = this.arcScaleComponent2;
            this.arcScaleBackgroundLayerComponent3.Name = "bg";
            this.arcScaleBackgroundLayerComponent3.ScaleCenterPos = new PointF2D(0.5F, 0.695F);
            this.arcScaleBackgroundLayerComponent3.ShapeType = (BackgroundLayerShapeType)77;
            this.arcScaleBackgroundLayerComponent3.Size = new SizeF(250F, 179F);
            this.arcScaleBackgroundLayerComponent3.ZOrder = 1000;
            // 
            // arcScaleComponent2
            // 
            this.arcScaleComponent2.AppearanceMajorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponent2.AppearanceMajorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponent2.AppearanceMinorTickmark.BorderBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponent2.AppearanceMinorTickmark.ContentBrush = new SolidBrushObject("Color:White");
            this.arcScaleComponent2.AppearanceTickmarkText.Font = new Font("Tahoma", 9F);
            this.arcScaleComponent2.AppearanceTickmarkText.TextBrush = new SolidBrushObject("Color:#484E5A");
            this.arcScaleComponent2.Center = new PointF2D(125F, 165F);
            this.arcScaleComponent2.EndAngle = 0F;
            this.arcScaleComponent2.MajorTickCount = 6;
            this.arcScaleComponent2.MajorTickmark.FormatString = resources.GetString("arcScaleComponent2.MajorTickmark.FormatString");
            this.arcScaleComponent2.MajorTickmark.ShapeOffset = -13F;
            this.arcScaleComponent2.MajorTickmark.ShapeType = (TickmarkShapeType)67;
            this.arcScaleComponent2.MajorTickmark.TextOrientation = (LabelOrientation)3;
            this.arcScaleComponent2.MaxValue = 100F;
            this.arcScaleComponent2.MinorTickCount = 4;
            this.arcScaleComponent2.MinorTickmark.ShapeOffset = -9F;
            this.arcScaleComponent2.MinorTickmark.ShapeType = (TickmarkShapeType)68;
            this.arcScaleComponent2.Name = "scale1";
            this.arcScaleComponent2.RadiusX = 98F;
            this.arcScaleComponent2.RadiusY = 98F;
            arcScaleRange13.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#9EC968");
            arcScaleRange13.EndThickness = 14F;
            arcScaleRange13.EndValue = 33F;
            arcScaleRange13.Name = "Range0";
            arcScaleRange13.ShapeOffset = 0F;
            arcScaleRange13.StartThickness = 14F;
            arcScaleRange14.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#FED96D");
            arcScaleRange14.EndThickness = 14F;
            arcScaleRange14.EndValue = 66F;
            arcScaleRange14.Name = "Range1";
            arcScaleRange14.ShapeOffset = 0F;
            arcScaleRange14.StartThickness = 14F;
            arcScaleRange14.StartValue = 33F;
            arcScaleRange15.AppearanceRange.ContentBrush = new SolidBrushObject("Color:#EF8C75");
            arcScaleRange15.EndThickness = 14F;
            arcScaleRange15.EndValue = 100F;
            arcScaleRange15.Name = "Range2";
            arcScaleRange15.ShapeOffset = 0F;
            arcScaleRange15.StartThickness = 14F;
            arcScaleRange15.StartValue = 66F;
            this.arcScaleComponent2.Ranges.AddRange(new IRange[] {
            arcScaleRange13,
            arcScaleRange14,
            arcScaleRange15});
            this.arcScaleComponent2.StartAngle = -180F;
            this.arcScaleComponent2.Value = 22F;
            // 
            // arcScaleNeedleComponent2
            // 
            this.arcScaleNeedleComponent2.ArcScale = this.arcScaleComponent2;
            this.arcScaleNeedleComponent2.EndOffset = 3F;
            this.arcScaleNeedleComponent2.Name = "needle";
            this.arcScaleNeedleComponent2.ShapeType = (NeedleShapeType)16;
            this.arcScaleNeedleComponent2.ZOrder = -50;
            // 
            // arcScaleSpindleCapComponent3
            // 
            this.arcScaleSpindleCapComponent3.ArcScale = this.arcScaleComponent2;
            this.arcScaleSpindleCapComponent3.Name = "circularGauge1_SpindleCap1";
            this.arcScaleSpindleCapComponent3.ShapeType = (SpindleCapShapeType)7;
            this.arcScaleSpindleCapComponent3.Size = new SizeF(25F, 25F);
            this.arcScaleSpindleCapComponent3.ZOrder = -100;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlÜbersicht);
            this.Name = "Übersicht";
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeUmsatzverlustLohnkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentUmsatzverlustLohnkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeUmsatzverlustStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentUmsatzverlustStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlÜbersicht)).EndInit();
            this.layoutControlÜbersicht.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate1_Diagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate1_View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlFehlendeTagebücher)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate2_Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate2_View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMitarbeiterauslastung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram3D1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate3_Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seriesTemplate3_View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMitarbeiterHeute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditForderung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUmsatz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeAbrechnungspotentialStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentAbrechnungspotentialStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.circularGaugeAbrechnungspotentialNebenkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponentAbrechnungspotentialNebenkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUmsatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleLevelComponentAbrechnungspotentialNebenkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleComponentAbrechnungspotentialNebenkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearScaleBackgroundLayerComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private ÜbersichtController übersichtController;
        private System.ComponentModel.IContainer components;

        private LayoutControl layoutControlÜbersicht;
        private LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleLevelComponent linearScaleLevelComponentAbrechnungspotentialNebenkosten;
        private DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleComponent linearScaleComponentAbrechnungspotentialNebenkosten;
        private DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleBackgroundLayerComponent linearScaleBackgroundLayerComponent3;
        private GaugeControl gaugeControlAbrechnungspotentialStunden;
        private CircularGauge circularGaugeAbrechnungspotentialStunden;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent4;
        private ArcScaleComponent arcScaleComponentAbrechnungspotentialStunden;
        private ArcScaleNeedleComponent arcScaleNeedleComponent4;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent4;
        private GaugeControl gaugeControlAbrechnungspotentialNebenkosten;
        private CircularGauge circularGaugeAbrechnungspotentialNebenkosten;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent2;
        private ArcScaleComponent arcScaleComponentAbrechnungspotentialNebenkosten;
        private ArcScaleNeedleComponent arcScaleNeedleComponent3;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent2;
        private GaugeControl gaugeControlUmsatzverlustStunden;
        private CircularGauge circularGaugeUmsatzverlustStunden;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent5;
        private ArcScaleComponent arcScaleComponentUmsatzverlustStunden;
        private ArcScaleNeedleComponent arcScaleNeedleComponent5;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent5;
        private GaugeControl gaugeControlUmsatzverlustLohnkosten;
        private CircularGauge circularGaugeUmsatzverlustLohnkosten;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent1;
        private ArcScaleComponent arcScaleComponentUmsatzverlustLohnkosten;
        private ArcScaleNeedleComponent arcScaleNeedleComponent1;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent1;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent3;
        private ArcScaleComponent arcScaleComponent2;
        private ArcScaleNeedleComponent arcScaleNeedleComponent2;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent3;
        private ChartControl chartControlFehlendeTagebücher;
        private ChartControl chartControlMitarbeiterHeute;
        private DateRangeControl dateRangeControl;
        private ChartControl chartControlMitarbeiterauslastung;
        private TextEdit textEditForderung;
        private TextEdit textEditUmsatz;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlGroup layoutControlGroup7;
        private LayoutControlItem layoutControlItemUmsatz;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlGroup layoutControlGroup8;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem2;
        private SplitterItem splitterItem1;
        private SplitterItem splitterItem2;
        private LayoutControlGroup layoutControlGroup5;
        private EmptySpaceItem emptySpaceItem1;
        private SplitterItem splitterItem3;
        private SplitterItem splitterItem4;

    }
}
