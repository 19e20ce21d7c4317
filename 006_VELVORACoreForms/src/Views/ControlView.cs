/*
 * Swaps a control into a parent form as its docked content, merging ribbons when both sides are
 * ribbon views. If the parent already has children, Show saves and unmerges the parent ribbon and
 * shuts down and removes existing module views. It then merges the new ribbon, docks the control
 * and, for a module view, hands its controller to the main controller before initializing it.
 */
using System.Linq;
using System.Windows.Forms;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Views;

namespace VELVORA.Core.Forms.Views
{
	public class ControlView : IView, INestedController
	{
		private readonly Control control;
		private readonly Form parent;

		private readonly IMainControllerBase mainController;

		public IControllerBase Controller {
			get {
				return this.mainController;
			}
		}

		public ControlView(Control control, Form parent, IMainControllerBase mainController) {
			this.mainController = mainController;
			this.parent = parent;
			this.control = control;
		}

		public bool? Show() {

			if(this.parent.Controls.Count > 0) {

				if(this.parent is IRibbonView) {
					var parentCast = (IRibbonView)this.parent;
					parentCast.SaveRibbonSettings();
					parentCast.Ribbon.UnMergeRibbon();
				}
				RemoveView();
			}
			if(this.parent is IRibbonView && this.control is IRibbonView) {
				var parentRibbon = ((IRibbonView)this.parent).Ribbon;
				var controlRibbon = ((IRibbonView)this.control).Ribbon;
				parentRibbon.MergeRibbon(controlRibbon);
			}

			control.Dock = DockStyle.Fill;
			this.parent.Controls.Add(control);
			// Index 0 puts the control in front, and WinForms docks front controls last, so Fill
			// takes whatever space other docked children leave.
			this.parent.Controls.SetChildIndex(control, 0);

			if(control is IModuleView) {
				var moduleControl = ((IModuleView)control);
				this.mainController.ModulController = moduleControl.Controller;
				moduleControl.Initialize();
			}

			return null;
		}

		private void RemoveView() {
			foreach(var moduleControl in this.parent.Controls.OfType<IModuleView>()) {
				var control = ((Control)moduleControl);
				moduleControl.Shutdown();
				parent.Controls.Remove(control);
			}
		}
	}
}
