/*
 * Builds a settings view that hands loading, change detection, input checking and saving to a
 * controller object. Outside design mode, the constructor gets that controller from
 * CreateController. A subclass must therefore override CreateController, or construction throws.
 * On first use, the view sets up data binding, runs the first-load hook and then loads the
 * controller, so bindings exist before data arrives.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBControlController : GBControl, Core.Contracts.Settings.IDetailSettingsView
    {
        public System.Collections.ArrayList ExceptControls { get; } = new();
        protected GBControlController()
        {
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                Controller = CreateController();
            }
        }

        /// <summary>
        /// Throws by default, so each view names the controller it works with.
        /// </summary>
        protected virtual Core.Contracts.Controller.IDefaultController CreateController()
        {
            throw new System.NotImplementedException("Bitte noch einen Controller definieren");
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            // The controller is only created outside design mode, so controller work is skipped in
            // the designer, while OnFirstLoad runs in both.
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                InitDataBinding();
            }
            OnFirstLoad();
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                Controller.Load();
            }
        }

        protected virtual void InitDataBinding()
        {
        }

        public override bool HasChanges() => Controller.HasChanges();

        public override bool CheckAll()
        {
            var result = base.CheckAll();
            try
            {
                Controller.VerifyInputs();
            }
            catch (System.Exception ex)
            {
                ErrorMessage(ex.Message);
                result = true;
            }
            return result;
        }
        public override void SaveChanges() => Controller.Save();
        public override void SetSelect(Core.Forms.Controls.SelectEventArgs e) => Controller.Load();
        protected override void Requery() => Controller.Load();
        protected override bool Delete() => true;
    }

    public class GBDataGridBoolColumn : Core.Forms.Components.DataGridBoolColumn
    {
        public GBDataGridBoolColumn()
        {
        }
    }
}
