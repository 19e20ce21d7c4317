/*
 * Closes the generic grid view over KfzEinsatzViewModel, passing null for all three base
 * constructor arguments.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class BaseGBKfzEinsatz : GridControlView<VELVORA.GEObüro.ViewModels.KfzEinsatzViewModel> {
        
        public BaseGBKfzEinsatz() : 
                base(null, null, null) {
        }
    }
}
