/*
 * Produces PDF files and print previews of dashboards. DashboardPdfExporter paints a
 * DashboardViewer into a bitmap and lays it out as the detail area of an A4 page, keeping one
 * PrintingSystem and one link for its whole lifetime. PrintablePdfExporter instead builds a fresh
 * landscape A4 composite link around any IPrintable on each call and disposes it afterwards. Both
 * expose Export, which writes a PDF to the given path, and Preview. On the first type, both
 * methods rebuild the document first, so the output shows the viewer as it looks at that moment.
 */
using DevExpress.XtraPrintingLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.DashboardWin;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DashboardCommon;

namespace VELVORA.GEObüro.ManagementCockpit.IO
{
    class DashboardPdfExporter : IPrintable, IDashboardPrinting
    {
        DashboardViewer viewer;

        public DashboardPdfExporter(DashboardViewer viewer)
        {
            // The field initializers for componentLink and ps have already run at this point, so
            // both objects exist even though they are declared below the constructor. Adding the
            // link to ps makes ps the printing system that Export writes from and whose page
            // settings CreateArea reads.
            this.viewer = viewer;
            componentLink.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ps.Links.AddRange(new object[] { componentLink });
            // Rebuilding on page-setting and margin changes keeps the previewed page in step when
            // the user edits them in the preview window.
            ps.AfterChange += ps_AfterChange;
            ps.PreviewFormEx.StartPosition = FormStartPosition.CenterScreen;
            // The link asks this object for its content, which arrives through CreateArea.
            componentLink.Component = this;
            componentLink.Margins = new Margins(20, 20, 20, 20);
            componentLink.MinMargins = new Margins(0, 0, 0, 0);
        }

        readonly PrintableComponentLink componentLink = new PrintableComponentLink();
        readonly PrintingSystem ps = new PrintingSystem();
        public void Export(string filePath)
        {
            DoPageAlignment();
            componentLink.CreateDocument();
            componentLink.PrintingSystem.ExportToPdf(filePath);
        }
        public void Preview()
        {
            DoPageAlignment();
            componentLink.CreateDocument();
            componentLink.ShowPreview();
        }
        void ps_AfterChange(object sender, ChangeEventArgs e)
        {
            switch (e.EventName)
            {
                case "PageSettingsChanged":
                case "AfterMarginsChange":
                    componentLink.CreateDocument();
                    break;
            }
        }
        void DoPageAlignment()
        {
            // Orientation follows the viewer's shape at call time: a 1200×800 viewer prints
            // landscape, while an 800×1200 or square viewer prints portrait.
            componentLink.Landscape = viewer.Width > viewer.Height;
        }

        /// <summary>
        /// The IPrintable members below report no property editor and no help, and they ignore
        /// accept and reject requests, so the preview offers no editing of this component.
        /// </summary>
        void IPrintable.AcceptChanges()
        {
        }
        bool IPrintable.HasPropertyEditor()
        {
            return false;
        }
        UserControl IPrintable.PropertyEditorControl
        {
            get { return null; }
        }
        public bool CreatesIntersectedBricks
        {
            get { return false; }
        }
        void IPrintable.RejectChanges()
        {
        }
        void IPrintable.ShowHelp()
        {
        }
        bool IPrintable.SupportsHelp()
        {
            return false;
        }
        public void CreateArea(string areaName, DevExpress.XtraPrinting.BrickGraphics brickGraphics)
        {
            // Only the detail area carries content, and every other area stays empty.
            if (areaName != "Detail")
                return;
            // The target rectangle is the usable page size less 5 pixels each way. ZoomImage
            // scales the bitmap to fit inside it while keeping its aspect ratio, so a wide
            // dashboard on a portrait page leaves blank space below.
            var width = Convert.ToInt32(ps.PageSettings.UsablePageSizeInPixels.Width - 5);
            var height = Convert.ToInt32(ps.PageSettings.UsablePageSizeInPixels.Height - 5);

            // The viewer is captured as a bitmap of its current on-screen state, so the PDF holds
            // a picture of the dashboard.
            var image = DevExpress.XtraReports.Native.XRControlPaint.GetControlImage(viewer,
                DevExpress.XtraReports.UI.WinControlDrawMethod_Utils.DrawToBitmap,
                DevExpress.XtraReports.UI.WinControlImageType_Utils.Bitmap);

            brickGraphics.DrawBrick(new ImageBrick()
            {
                Image = image,
                SizeMode = ImageSizeMode.ZoomImage
            },
            new System.Drawing.Rectangle(0, 0, width, height));
        }

        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {
        }
        public void Finalize(PrintingSystemBase ps, LinkBase link)
        {
        }
    }

    public class PrintablePdfExporter : IDashboardPrinting
    {
        private readonly IPrintable printable;

        public PrintablePdfExporter(IPrintable printable)
        {
            this.printable = printable;
        }

        private void ConfigurePrintingFor(CompositeLink composLink)
        {
            composLink.Margins = new Margins(20, 20, 20, 20);
            composLink.MinMargins = new Margins(0, 0, 0, 0);
            composLink.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            composLink.Landscape = true;
            var links = composLink.Links;
            // Each call wraps the shared printable in a new component link. The composite link is
            // fixed to landscape A4 with 20-unit margins, whatever the content's shape.
            var componentLink = new PrintableComponentLink { Component = printable };
            links.Add(componentLink);
        }

        public void Preview()
        {
            // The link and its printing system are disposed after the modal preview closes.
            using (var composLink = new CompositeLink(new PrintingSystem()))
            {
                ConfigurePrintingFor(composLink);
                composLink.ShowPreviewDialog();
            }
        }

        public void Export(string filePath)
        {
            // Like Preview, Export builds its own link and printing system per call and disposes
            // them once the PDF is written.
            using (var composLink = new CompositeLink(new PrintingSystem()))
            {
                ConfigurePrintingFor(composLink);
                composLink.ExportToPdf(filePath);
            }
        }
    }
}
