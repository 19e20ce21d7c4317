/*
 * Allows editing of every field and deletion only when the user's delete right is granted, and
 * never allows adding rows.
 */
using DevExpress.XtraVerticalGrid;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Auftrag.LagerortHistorie
{
	public class LagerortHistoriePolicy : IPolicy
	{

		private readonly IZugriffsrecht zugriffsrecht;

		public LagerortHistoriePolicy( IZugriffsrecht zugriffsrecht )
		{
			this.zugriffsrecht = zugriffsrecht;
		}

		public bool IsEditable( object? value, string name, bool isNewRow ) => true;
		public bool IsDeletable( object? value ) => zugriffsrecht.Löschen.Erlaubt;
		public bool AllowAdd() => false;
	}
}
