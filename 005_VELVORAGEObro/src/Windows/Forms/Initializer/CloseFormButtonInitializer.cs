/*
 * Closes the given form whenever any of the passed buttons is clicked; with no buttons nothing is
 * attached.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	internal class CloseFormButtonInitializer
	{
		public CloseFormButtonInitializer(Form form, params SimpleButton[] buttons)
		{
			foreach (SimpleButton button in buttons)
			{
				button.Click += (sender, e) =>
				{
					form.Close();
				};
			}
		}
	}
}
