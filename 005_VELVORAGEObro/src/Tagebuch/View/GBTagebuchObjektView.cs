namespace VELVORA.GEObüro.Tagebuch.View
{
    using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
    using VELVORA.GEObüro.Tagebuch.Model;
    using VELVORA.GEObüro.Windows.Forms.Controls;

    public class GBTagebuchObjektView : GBObjektView<GBTagebuchViewModel, int>
    {
        /// <summary>
        /// Both constructors pass null as the base's second argument; this one also passes no view
        /// model.
        /// </summary>
        public GBTagebuchObjektView() : base(null, null) { }
        public GBTagebuchObjektView(GBTagebuchViewModel viewModel) : base(viewModel, null) { }
    }
}
