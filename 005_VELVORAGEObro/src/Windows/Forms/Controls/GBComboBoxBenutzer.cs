/*
 * Universal combo box fixed to the Benutzer type through the base constructor.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class GBComboBoxBenutzer : GBComboBoxUniversal
{
	public GBComboBoxBenutzer()
		: base("Benutzer")
	{
	}
}
