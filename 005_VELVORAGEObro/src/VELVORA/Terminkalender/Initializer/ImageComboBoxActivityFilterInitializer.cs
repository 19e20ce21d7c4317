/*
 * Fills the editor with the ActivityFilterTyp values and binds its value to MitarbeiterFilter,
 * writing it back on every change instead of waiting for validation.
 */
namespace VELVORA.Terminkalender.Initializer
{
	using DevExpress.XtraEditors;
	using VELVORA.Terminkalender.Contracts;

	class ImageComboBoxActivityFilterInitializer
	{
		public ImageComboBoxActivityFilterInitializer(ImageComboBoxEdit edit, IResourceFilter resourceFilter)
		{
			edit.Properties.Items.AddEnum(typeof(ActivityFilterTyp));
			edit.DataBindings.Add("EditValue", resourceFilter, nameof(IResourceFilter.MitarbeiterFilter));
			edit.EditValueChanged += (_, __) => edit.DataBindings[0].WriteValue();
		}
	}
}
