/*
 * Grid view of computer records that passes execute requests to the main form, except for
 * GBTapiAddress rows and the TapiAddress field.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;
using Autofac.Features.AttributeFilters;
using Autofac;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComputer : DefaultGridControlView, IExecutor
	{
		private readonly DefaultGridControl control;

		public GBComputer([KeyFilter(ViewTypes.GBComputer)] GridViewModel viewModel,
            [KeyFilter(ViewTypes.GBComputer)] DefaultGridControl control)
			: base(viewModel, control, "6CAEDB19-A8A6-4762-A688-377F5C6689D0")
		{
			this.control = control;
			this.InitExecutor();
		}

		private void InitExecutor()
		{
			// Registered as an externally owned single instance, so the container hands out this
			// view for IExecutor and does not dispose it.
			this.control.AutoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder.Register(c => this).As<IExecutor>().ExternallyOwned().SingleInstance();
		}


		public void Execute(string tableName, object id)
		{
			// GBTapiAddress rows are never executed, and CanExecute refuses the TapiAddress field;
			// every other request goes to the main form.
			if (tableName == "GBTapiAddress")
                return;
			GEObüroMain.gbform.Execute(tableName, id);
		}

		public bool ExecuteOnDoubleClick
		{
			get { return GEObüroMain.gbform.ExecuteOnDoubleClick; }
		}

		public bool CanExecute(string fieldName)
		{
			if (fieldName == "TapiAddress")
				return false;
			return GEObüroMain.gbform.CanExecute(fieldName);
		}
	}
}
