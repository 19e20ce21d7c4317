/*
 * Ties an order list record to the controller for the orders assigned to it. Each lifecycle step
 * of the base item controller (load, save, verify, delete, reject and the change check) is
 * forwarded to the child controller. After each load, the child's data source is exposed for
 * binding. The child is saved only after the list itself, so it can be given the list's Id.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragslisteController: ItemController<AuftragslisteItem, IAuftragslisteItem, int>
    {
        private readonly AuftragAuftragslisteController auftragAuftragslisteController;
        /// <summary>
        /// Holds the child controller's data source, which is reassigned after every load.
        /// </summary>
        private object dataSourceAufträge;

        public object DataSourceAufträge
        {
            get
            {
                return this.dataSourceAufträge;
            }
            private set
            {
                // Skips the assignment when the value is unchanged; unlike the view model, this
                // raises no change notification.
                if (object.Equals(this.dataSourceAufträge, value))
                {
                    return;
                }
                dataSourceAufträge = value;
            }
        }

        public AuftragslisteController(IItemRepository<IAuftragslisteItem> repository, AuftragAuftragslisteController auftragAuftragslisteController) 
            : base(repository, -1, null)
        {
            this.auftragAuftragslisteController = auftragAuftragslisteController;
            this.AllowCreatingNewRowAfterLoad = true;
        }

        protected override void OnLoaded()
        {
            // Cleared before reloading, so the property does not keep the previous list's orders
            // if loading the child throws.
            this.DataSourceAufträge = null;
            base.OnLoaded();
            // A new list starts with an empty order set; an existing list loads its orders by the
            // list Id.
            if (this.IsNew())
            {
                auftragAuftragslisteController.New();
            }
            else
            {
                auftragAuftragslisteController.Load(this.Id);
            }
            this.DataSourceAufträge = auftragAuftragslisteController.DataSource;
        }
        
        protected override void AfterSave()
        {
            base.AfterSave();
            // The child rows receive the list's Id before they are saved, so this must follow
            // base.AfterSave.
            auftragAuftragslisteController.SetAuftragslisteId(this.Id);
            auftragAuftragslisteController.Save();
        }

        public override void VerifyInputs()
        {
            auftragAuftragslisteController.VerifyInputs();
            base.VerifyInputs();
        }

        protected override void DeleteAll()
        {
            // The list's orders are deleted before the list itself.
            auftragAuftragslisteController.Delete();
            base.DeleteAll();
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            auftragAuftragslisteController.RejectChanges();
        }

        public override bool HasChanges()
        {
            // Unsaved edits count whether they are in the list fields or in its orders.
            return base.HasChanges() || auftragAuftragslisteController.HasChanges();
        }
    }
}
