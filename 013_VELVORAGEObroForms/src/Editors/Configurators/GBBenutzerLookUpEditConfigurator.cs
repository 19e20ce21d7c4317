/*
 * Sets up a user lookup that hides the blocked flag column and draws blocked users in blue.
 */
#region Using-Direktiven

using System.Drawing;
using VELVORA.Core.Forms.Editors;

#endregion

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBBenutzerLookUpEditConfigurator : ColoredLookUpEditConfigurator
	{
		public GBBenutzerLookUpEditConfigurator()
		{
			HiddenFields.AddRange(new[] {"GESPERRT"});
		}

		/// <summary>
		/// farbId 1 (Gesperrt) gives Blue. 0 (Normal) and any other value give null, which leaves
		/// the default colour.
		/// </summary>
		protected override Color? GetTextColor(int farbId)
		{
			if(farbId == (int)TextFarbe.Gesperrt)
			{
				return Color.Blue;
			}
			return null;
		}

		/// <summary>
		/// Normal is 0 and Gesperrt is 1 by C# default numbering. GetTextColor compares against
		/// these numbers.
		/// </summary>
		public enum TextFarbe
		{
			Normal,
			Gesperrt
		}
	}
}
