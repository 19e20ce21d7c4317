/*
 * Keeps the control's positive/negative column format in line with the view model's ShowEuro flag.
 * The format is applied once on construction and again whenever the view model reports a ShowEuro
 * change.
 */
namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    public class AuftragsbestandPositiveNegativeCellFormatBehavior
    {
        private readonly AuftragsbestandViewModel viewModel;
        private readonly AuftragsbestandControl control;

        public AuftragsbestandPositiveNegativeCellFormatBehavior(
            AuftragsbestandViewModel viewModel,
            AuftragsbestandControl control)
        {
            this.control = control;
            this.viewModel = viewModel;

            // Applied right away so the initial ShowEuro value is reflected before any change
            // event.
            ChangeCellFormat();
            InitEvents();
        }

        private void InitEvents()
        {
            viewModel.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(viewModel.ShowEuro))
                {
                    ChangeCellFormat();
                }
            };
        }

        private void ChangeCellFormat()
        {
            control.SetCellFormatForPositiveNegativeColumn(viewModel.ShowEuro);
        }
    }
}
