/*
 * Hosts an editor for fee tables: a lookup to pick a table, an editable grid of its rows, and a
 * popup grid of services grouped by billing module. The constructor wires each control to the
 * injected HonorartafelController through initializer objects and then listens to the controller's
 * PropertyChanged to refill the two binding sources. On first use, the navigator panel moves into
 * the parent form's selection panel and the form's New and Delete menu buttons are bound to
 * controller commands. The controller loads its data when the control becomes ready for loading
 * and again on each refresh.
 */
#region using

using Autofac;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.HOAI.Honorartafeln;
using VELVORA.GEObüro.HOAI.Honorartafeln.Data;
using VELVORA.GEObüro.HOAI.Honorartafeln.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.Ressource;
using VELVORA.Terminkalender.Contracts;

using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBHonorartafel : GBControl
    {
        private HonorartafelController controller;

        /// <summary>
        /// When DesignMode is true, only the designer layout is built; the controller stays null
        /// and nothing is wired.
        /// </summary>
        public GBHonorartafel(HonorartafelController controller, VELVORA.Core.Contracts.Controller.IWaitController waitController)
        {
            this.InitializeComponent();

            if (DesignMode)
            {
                return;
            }

            this.controller = controller;

            this.DockManager = dockManager1;
            Core.Forms.Configure.ConfigureDockManager.Configure(this.DockManager);

            // InitAutoGrid runs before the initializers, so the service columns are already set up
            // when the selection initializer receives gridViewLeistungen.
            this.InitAutoGrid();
            this.Initializer();
            this.InitBinding();
        }

        #region Init

        private void InitAutoGrid()
        {
            // These keys match the FieldName values of the two columns in gridViewLeistungen, so
            // both columns are linked to their lookup tables.
            this.autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ForeignKeyColumnNames.Add("ArtikelstammId", "#Artikelstamm");
            this.autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ForeignKeyColumnNames.Add("RechnungsmodulId", "#Rechnungsmodul");

            // EmptyExecutor is registered as IExecutor in the column manager's container before
            // InitColumns is called.
            this.autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ContainerBuilder
                .RegisterType<EmptyExecutor>()
                .As<Core.Contracts.IExecutor>();

            this.autoGridColumnInitializerLeistungsAuswahl.InitColumns();
        }

        private void Initializer()
        {
            // Each initializer is constructed only for its side effects on the controls it
            // receives; no reference to it is kept.
            new HonorartafelSelectionInitializer(this.lookUpEditHonorartafeln, this.controller);
            new HonorartafelTableGridInitializer(this.bindingSourceHonorartafeln, this.gridViewHonorartafel, this.controller);
            new ToolStripMenuItemCommandInitializer(this.toolStripMenuItemAddColumn, this.controller.AddColumnCommand);
            new ToolStripMenuItemCommandInitializer(this.toolStripMenuItemRemoveColumn, this.controller.RemoveColumnCommand);
            new ButtonCommandInitializer(this.simpleButtonRecoverHonorartafeln, this.controller.RecoverAllCommand);
            new HonorartafelLeistungSelectionInitializer(this.gridViewLeistungen, this.popupContainerEditLeistung, this.controller);
        }

        private void InitBinding()
        {
            // The binding sources get data only when the controller raises a change for
            // HoaiLeistungen or HonorartafelTable; other property names are ignored.
            this.controller.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(HonorartafelController.HoaiLeistungen):
                        this.leistungBindingSource.DataSource = this.controller.HoaiLeistungen;
                        break;

                    case nameof(HonorartafelController.HonorartafelTable):
                        this.bindingSourceHonorartafeln.DataSource = this.controller.HonorartafelTable;
                        break;

                    default:
                        break;
                }
            };
        }

        #endregion Init

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            if (this.DesignMode)
            {
                return;
            }

            // The navigator panel is taken out of this control and becomes the only control in the
            // parent form's AuswahlPanel, replacing whatever was there.
            this.Controls.Remove(this.panelNavigator);
            FormDetail parentForm = this.FormDetail;
            this.deleteable = true;

            parentForm.AuswahlPanel.Controls.Clear();
            parentForm.AuswahlPanel.Controls.Add(this.panelNavigator);

            // The recover button is shown only when the KOMASTER module is licensed or the user is
            // a super user; otherwise its layout item is hidden.
            this.layoutControlItemRecoverHonorartafeln.Visibility = GEObüroMain.LizenzManager.Module.KOMASTER || GEObüroMain.IsSuperUser
                ? LayoutVisibility.Always
                : LayoutVisibility.Never;

            MenuManager menu = parentForm.MenuManager;
            menu.VisibleNew = true;
            menu.VisibleDelete = true;
            // The menu buttons use the same commands as Addnew and OnLöschen, so both paths behave
            // alike.
            menu.barButtonItemNeu.Command = this.controller.NewCommand;
            menu.barButtonItemLöschen.Command = this.controller.DeleteCommand;
        }

        protected override void OnReadyForLoadingChanged()
        {
            base.OnReadyForLoadingChanged();

            this.controller.Load();
        }

        #region Methoden

        /// <summary>
        /// The empty override keeps the base class's pre-new step from running.
        /// </summary>
        protected override void BeforeNeu(FormDetail f)
        {
        }

        protected override void Addnew()
        {
            Core.Commands.Command.Execute(this.controller.NewCommand, null);
        }

        public override void OnLöschen()
        {
            Core.Commands.Command.Execute(this.controller.DeleteCommand, null);
        }

        /// <summary>
        /// Any selection simply triggers a full refresh; the event arguments are not read.
        /// </summary>
        public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
        {
            OnAktualisieren();
        }

        public override void SaveChanges()
        {
            // base.SaveChanges runs only when executing SaveCommand returns true.
            if (Core.Commands.Command.Execute(this.controller.SaveCommand, null))
            {
                base.SaveChanges();
            }
        }

        /// <summary>
        /// Reloads the controller's data, then refreshes the lookups for both foreign-key tables
        /// used by the service grid.
        /// </summary>
        public override void OnAktualisieren()
        {
            this.controller.Load();
            this.RefreshRepositoryItemFor("GBArtikelstamm");
            this.RefreshRepositoryItemFor("GBRechnungsmodul");
        }

        private void RefreshRepositoryItemFor(string tabellenName)
        {
            // Invalidates the cached lookup model for the given table, then reloads the selection
            // grid's data, so a refresh with two tables reloads it twice.
            this.autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.RepositoryItemAdapter.GetLoader(tabellenName).Model.Invalidate();
            this.autoGridColumnInitializerLeistungsAuswahl.LoadData(false);
        }

        #endregion
    }
}
