/*
 * Sets the given AuftragFilter as find filter, hides the helper columns that AuftragLoaderQuery
 * selects, and colours rows by that query's colour column.
 */
using System.Drawing;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class GBAuftragLookUpEditConfigurator : ColoredLookUpEditConfigurator
	{
		public GBAuftragLookUpEditConfigurator( AuftragFilter filter )
		{
			FindFilter = filter;
			HiddenFields.AddRange( new[]
			{
				"#FIRMA",
				"#MITARBEITER#VERANTWORTLICH",
				"ARCHIVIERT"
			} );
		}

		protected override Color? GetForeColor( int farbId )
		{
			// Archived orders are blue, sub-orders red and archived sub-orders purple.
			// Stammauftrag and unknown values return null for the default colour.
			// AuftragLoaderQuery produces the numbers from these same enum members.
			Color? textColor = null;

			switch ( ( TextFarbe ) farbId )
			{
				case TextFarbe.Archiviert:
					textColor = Color.Blue;
					break;

				case TextFarbe.Unterauftrag:
					textColor = Color.Red;
					break;

				case TextFarbe.ArchivierterUnterauftrag:
					textColor = Color.Purple;
					break;
			}
			return textColor;
		}

		public enum TextFarbe
		{
			Stammauftrag,
			Unterauftrag,
			Archiviert,
			ArchivierterUnterauftrag
		}
	}
}
