namespace VELVORA.GEObüro.Tagebuch.View
{
    using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
    using VELVORA.GEObüro.Windows.Forms.Controls;

    public class GBTagebuchObjektView : GBObjektView<GBTagebuchViewModel, int>
    {
        /// <summary>
        /// Both constructors pass null as the base's second argument; this one also passes no view
        /// model.
        /// </summary>
        public GBTagebuchObjektView() : base(null, null) { }
        public GBTagebuchObjektView(GBTagebuchViewModel viewModel) : base(viewModel, null) { }

        // The view model is handed in, as in the other views that take one; none is built here.
        protected override GBTagebuchViewModel CreateViewModel() => ViewModel;
    }
}
