using VELVORA.Core.BL;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    /// <summary>
    /// Loads the settlement list (one row per company with the work done for and by other
    /// companies) and tells its view model when the rows are there.
    /// </summary>
    public class VerrechnungslisteController : DefaultController
    {
        public VerrechnungslisteController(VerrechnungslisteRepository repository)
            : base(repository)
        {
        }

        protected override void SetDataSource()
        {
            base.SetDataSource();
            OnPropertyChanged(nameof(DataSource));
        }
    }
}
