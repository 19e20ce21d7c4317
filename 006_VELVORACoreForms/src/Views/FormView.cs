/*
 * Shows a form either modally or modelessly and turns its DialogResult into true, false or null.
 */
using System.Windows.Forms;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.Forms.Views
{
	public class FormView : IView, INestedController
	{
		private readonly Form form;
		private readonly bool modal;
		private readonly bool cancelExceptionActive;

		public IControllerBase Controller {
			get {
				return (this.form as INestedController)?.Controller;
			}
		}

		public FormView(Form form, bool modal = false, bool cancelExceptionActive = true) {
			this.cancelExceptionActive = cancelExceptionActive;
			this.modal = modal;
			this.form = form;
		}

		public bool? Show() {
			if(modal) {
				var result = form.ShowDialog();
				// A modal Cancel throws OperationCanceledException unless cancelExceptionActive is
				// false. Callers thus see cancellation as an exception instead of a false result.
				if(result == DialogResult.Cancel && cancelExceptionActive)
					throw new System.OperationCanceledException();
			}
			else {
				// A freshly shown modeless form normally still has DialogResult None, which maps
				// to null.
				form.Show();
			}
			return Result(this.form);
		}

		public static bool? Result(Form form) {
			return Result(form.DialogResult);
		}

		/// <summary>
		/// Yes and OK give true, No and Cancel give false, and every other value, such as None,
		/// Abort or Retry, gives null.
		/// </summary>
		public static bool? Result(DialogResult dialogResult) {
			switch(dialogResult) {
				case DialogResult.Yes:
					return true;
				case DialogResult.No:
					return false;
				case DialogResult.OK:
					return true;
				case DialogResult.Cancel:
					return false;
				default:
					return null;
			}
		}

	}
}
