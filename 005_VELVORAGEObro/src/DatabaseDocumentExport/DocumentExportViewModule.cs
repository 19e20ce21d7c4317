using Autofac;
using VELVORA.Core.Config;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.DatabaseDocumentExport;

public class DocumentExportViewModule : ViewModule
{
	protected override void Load(ContainerBuilder builder)
	{
		base.Load(builder);
		// Registers the export form as the view for DocumentExportParameter.
		RegisterFormView<DatabaseDocumentExportForm, ViewTypes>(builder, ViewTypes.DocumentExportParameter, true, true);
	}
}
