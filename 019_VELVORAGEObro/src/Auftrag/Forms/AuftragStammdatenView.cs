/*
 * Hosts the order master-data control, docked to fill the view. It wires the control's buttons to
 * the view model's commands for route calculation, route by coordinates, radius search, two
 * visualisations and transformation. After the transform command has run, the handler looks for
 * the hosting form. If that form is a FormDetail, it calls HasChanges on its ObjektController and
 * ignores the result; otherwise it does nothing.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.Auftrag.Forms
{
    public class AuftragStammdatenView : XtraUserControl
    {
        private readonly AuftragsStammdatenControl auftragsGrunddatenControl1;

        public AuftragStammdatenView(AuftragStammdatenViewModel viewModel, AuftragsStammdatenControl auftragsGrunddatenControl1)
        {
            this.auftragsGrunddatenControl1 = auftragsGrunddatenControl1;
            auftragsGrunddatenControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(auftragsGrunddatenControl1);

            auftragsGrunddatenControl1.gbButtonCalcRoute.AddCommand(viewModel.CalcRouteCommand);
            auftragsGrunddatenControl1.gbButtonCalcRouteKoordinaten.AddCommand(viewModel.CalcRouteByKoordinatenCommand);
            auftragsGrunddatenControl1.gbButtonUmkreissuche.AddCommand(viewModel.UmkreissucheCommand);
            auftragsGrunddatenControl1.gbButtonVisualisieren.AddCommand(viewModel.VisualisierenCommand);
            auftragsGrunddatenControl1.simpleButtonVisualisierenMitGoogle.AddCommand(viewModel.VisualisierenMitGmapCommand);
            auftragsGrunddatenControl1.buttonTransformieren.AddCommand(viewModel.TransformierenCommand);
            // Only the transform command has a follow-up handler; the other commands are just
            // bound to their buttons.
            viewModel.TransformierenCommand.Executed += TransformierenCommand_Executed_Workaround;
        }

        private void TransformierenCommand_Executed_Workaround(object sender, EventArgs e)
        {
            var windows = auftragsGrunddatenControl1.FindForm() as FormDetail;
            // The control may not be placed on a FormDetail, or not on any form yet; both cases
            // return here.
            if (windows == null) { return;}
            windows.ObjektController.HasChanges();
        }
    }
}
