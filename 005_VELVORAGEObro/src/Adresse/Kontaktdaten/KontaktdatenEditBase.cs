/*
 * Builds a DevExpress button editor for a grid cell with a single glyph button and typing
 * disabled, so the cell acts as a button; SetImage puts the picture on it.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten
{
	public class KontaktdatenEditBase
	{
		public RepositoryItemButtonEdit repositoryItemButtonEdit { get; }

		public KontaktdatenEditBase(string name)
		{
			repositoryItemButtonEdit             = new RepositoryItemButtonEdit { Name = name };
			repositoryItemButtonEdit.Buttons[ 0 ].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
			repositoryItemButtonEdit.TextEditStyle     = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		}

		public void SetImage(System.Drawing.Image image)
		{
			repositoryItemButtonEdit.Buttons[ 0 ].ImageOptions.Image = image;
		}
	}
}
