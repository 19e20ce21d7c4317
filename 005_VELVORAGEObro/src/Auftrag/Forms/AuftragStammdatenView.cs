/*
 * Hosts the Auftrag master-data control, docked to fill the view. It connects the control's
 * buttons to the view model's commands for route calculation, route by coordinates, radius search,
 * two visualisation commands and coordinate transformation. After a transformation runs, the
 * hosting FormDetail's ObjektController is asked HasChanges. The result is discarded, and nothing
 * happens when the control is not on a FormDetail. The Hochwert and Rechtswert fields also get a
 * clipboard context menu initializer.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Auftrag.Forms
{
    public class AuftragStammdatenView : XtraUserControl
    {
        private readonly AuftragsStammdatenControl auftragsGrunddatenControl1;

        public AuftragStammdatenView(AuftragStammdatenViewModel viewModel, AuftragsStammdatenControl auftragsGrunddatenControl1)
        {
            this.auftragsGrunddatenControl1 = auftragsGrunddatenControl1;

            auftragsGrunddatenControl1.Dock = DockStyle.Fill;
            Controls.Add(auftragsGrunddatenControl1);
            auftragsGrunddatenControl1.gbButtonCalcRoute.AddCommand(viewModel.CalcRouteCommand);
            auftragsGrunddatenControl1.gbButtonCalcRouteKoordinaten.AddCommand(viewModel.CalcRouteByKoordinatenCommand);
            auftragsGrunddatenControl1.gbButtonUmkreissuche.AddCommand(viewModel.UmkreissucheCommand);
            auftragsGrunddatenControl1.gbButtonVisualisieren.AddCommand(viewModel.VisualisierenCommand);
            auftragsGrunddatenControl1.simpleButtonVisualisierenMitGoogle.AddCommand(viewModel.VisualisierenMitGmapCommand);
            auftragsGrunddatenControl1.buttonTransformieren.AddCommand(viewModel.TransformierenCommand);
            viewModel.TransformierenCommand.Executed += TransformierenCommand_Executed_Workaround;

            // The initializer instances are not stored; the constructor call is all that is done
            // with them here.
            new Initializer.GeografClipboardContextMenuInitializer(auftragsGrunddatenControl1.textEditHochwert);
            new Initializer.GeografClipboardContextMenuInitializer(auftragsGrunddatenControl1.textEditRechtswert);
        }

        private void TransformierenCommand_Executed_Workaround(object sender, EventArgs e)
        {
            var formDetail = auftragsGrunddatenControl1.FindForm() as FormDetail;
            if (formDetail is null)
            {
                return;
            }

            formDetail.ObjektController.HasChanges();
        }
    }
}
