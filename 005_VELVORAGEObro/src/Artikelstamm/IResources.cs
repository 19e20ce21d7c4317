/*
 * Supplies UI texts for one resource: a settable ResourceName plus read-only prompts, titles and
 * captions for rename, add, delete, import and export.
 */
namespace VELVORA.GEObüro.Artikelstamm
{
	public interface IResources
	{
		#region Properties
		string ResourceName { get; set; }
		string RenameInput { get; }
		string RenameInputTitle { get; }
		string AddInput { get; }
		string AddInputTitle { get; }
		string AddCaption { get; }
		string RenameCaption { get; }
		string DeleteCaption { get; }
		string ImportCaption { get; }
		string ExportCaption { get; }
		#endregion Properties
	}
}
