/*
 * Runs a form as the application's main message loop and maps its final DialogResult to a nullable
 * bool through FormView.Result.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.Forms.Views
{
	public class ApplicationView : IView, INestedController
	{
		private readonly Form mainForm;

		public IControllerBase Controller {
			get {
				return (mainForm as INestedController)?.Controller;
			}
		}

		public ApplicationView(Form mainForm) {
			this.mainForm = mainForm;
		}

		public bool? Show() {
			var debug = ConfigurationManager.AppSettings["DEBUG"];
			// Unless the DEBUG app setting contains "T", UI-thread exceptions are rethrown as
			// their base exception. The handler is detached once Run returns, even after a
			// failure.
			if(debug == null || !debug.Contains("T"))
				Application.ThreadException += Application_ThreadException;
			try {
				Application.Run(mainForm);
			}
			finally {
				Application.ThreadException -= Application_ThreadException;
			}
			return FormView.Result(mainForm);
		}

		void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
			throw e.Exception.GetBaseException();
		}
	}
}
