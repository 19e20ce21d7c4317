/*
 * Colours address lookup rows by each row's integer colour class and hides the ANONYM column.
 */
using System.Drawing;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class GBAdresseLookUpEditConfigurator : ColoredLookUpEditConfigurator
	{
		public GBAdresseLookUpEditConfigurator()
		{
			HiddenFields.AddRange( new []
			{
				"ANONYM"
			} );
		}

		protected override Color? GetForeColor( int farbId )
		{
			return TextColor( farbId );
		}

		/// <summary>
		/// Archived master addresses are blue, archived sub-addresses purple and sub-addresses red.
		/// StammAdresse and unknown numbers return null, which leaves the default colour.
		/// </summary>
		public Color? TextColor( int farbId )
		{
			Color? textColor = null;

			switch ( ( TextFarbe ) farbId )
			{
				case TextFarbe.ArchivierteStammAdresse:
					textColor = Color.Blue;
					break;

				case TextFarbe.ArchivierteUnterAdresse:
					textColor = Color.Purple;
					break;

				case TextFarbe.UnterAdresse:
					textColor = Color.Red;
					break;
			}
			return textColor;
		}

		public enum TextFarbe
		{
			StammAdresse,
			ArchivierteStammAdresse,
			ArchivierteUnterAdresse,
			UnterAdresse,
		}
	}
}
