/*
 * Loader model whose ReloadData does nothing, for loaders that have no data to reload.
 */
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors.Loaders
{
	public class DummyModel : LoaderModel
	{
		protected override void ReloadData()
		{
		}
	}
}
