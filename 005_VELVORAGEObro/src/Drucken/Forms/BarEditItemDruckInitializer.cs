/*
 * Connects a toolbar edit item to a DruckController through a grid lookup editor that lists print
 * items and shows the current item's status as a glyph. Selection flows in both directions: a user
 * choice writes the id and the selected row into the controller, and controller property changes
 * update the edit value, the list and the glyph. Opening and closing the popup are paired with
 * DruckJobEditing and DruckJobEdited on the controller. Disposing the bar item also disposes the
 * controller's Trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Drucken.Forms
{
    partial class BarEditItemDruckInitializer : ISettingItemGenerator
    {
        readonly DruckController controller;
        public DruckController Controller { get => controller; }

        /// <summary>
        /// Left-side button whose image follows the status of the controller's current Item; it is
        /// assigned in CreateRepositoryItem and updated when Item changes.
        /// </summary>
        EditorButton glyphButton;
        readonly DevExpress.XtraBars.BarEditItem item;
        readonly RepositoryItemGridLookUpEdit repositorItem;

        public ArrayList ExceptControls { get => throw new NotImplementedException(); }

        public BarEditItemDruckInitializer(DevExpress.XtraBars.BarEditItem item, DruckController controller)
        {
            this.item = item;
            this.controller = controller;

            // The Trigger is cast to IDisposable, so disposing the bar item fails with an
            // InvalidCastException if it does not implement that interface.
            item.Disposed += (_, __) => ((IDisposable)this.controller.Trigger).Dispose();

            // This must run after the controller field is set, because CreateRepositoryItem reads
            // Controller and subscribes to its PropertyChanged.
            this.repositorItem = CreateRepositoryItem(item);

            // Keeps any cancel already requested and also blocks the popup when no item is
            // selected or the selected item has no Datum.
            this.repositorItem.QueryPopUp += (_, e) => e.Cancel = e.Cancel || this.controller.Item is null || !this.controller.Item.Datum.HasValue;
            this.repositorItem.Popup += (_, __) => this.controller.DruckJobEditing();
            this.repositorItem.Closed += (_, __) => this.controller.DruckJobEdited();

            // Only the constructor's effect is needed here, so the reference is not kept.
            new ExecuteByDoubleClickOnRepositoryItemInitializer(this.repositorItem, GEObüroMain.gbform, "GBDruckliste");
        }


        private RepositoryItemGridLookUpEdit CreateRepositoryItem(DevExpress.XtraBars.BarEditItem item)
        {
            // The editor shows the Name but stores the Id, so EditValue carries the id that the
            // handler below compares with DruckItemId.
            var repositorItem = new RepositoryItemGridLookUpEdit
            {
                DisplayMember = nameof(IDruckItem.Name),
                ValueMember = nameof(IDruckItem.Id),
                BestFitMode = BestFitMode.BestFitResizePopup,
                AllowNullInput = DevExpress.Utils.DefaultBoolean.False
            };

            item.Edit = repositorItem;

            new RepositoryItemGridLookUpPopUpWithBestFitInitializer(repositorItem);
            new DruckControllerButtonContextMenuInitializer(repositorItem, Controller);
            // This must follow the initializer above, which assigns ContextMenuStrip. While the
            // bar item is disabled, the menu does not open.
            repositorItem.ContextMenuStrip.Opening += (sender, args) => args.Cancel = !item.Enabled;

            this.glyphButton = new EditorButton(ButtonPredefines.Glyph);
            this.glyphButton.IsLeft = true;
            repositorItem.Buttons.Add(glyphButton);

            repositorItem.EditValueChanged += RepositorItem_EditValueChanged_For_Binding;
            this.Controller.PropertyChanged += Notify_PropertyChanged_For_Binding;

            ConfigureView(repositorItem.View);

            return repositorItem;
        }

        /// <summary>
        /// Reacts to three property names: "Id" (a literal string), DruckItems and Item. Any other
        /// name is ignored.
        /// </summary>
        private void Notify_PropertyChanged_For_Binding(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
            {
                // Queued with BeginInvoke on the owning form instead of being set inline. Setting
                // EditValue raises EditValueChanged, and that handler ignores values that already
                // match DruckItemId.
                this.item.Manager.Form.BeginInvoke(new Action(() => item.EditValue = this.Controller.DruckItemId));
            }
            else if (e.PropertyName == nameof(this.Controller.DruckItems))
            {
                this.repositorItem.DataSource = this.Controller.DruckItems;

                // After the list is replaced, an editor that is open on any link is cancelled so
                // it does not keep showing the old list.
                foreach (DevExpress.XtraBars.BarEditItemLink link in item.Links)
                {
                    link.CancelEditor();
                }
            }
            else if (e.PropertyName == nameof(this.Controller.Item))
            {
                item.BeginUpdate();
                // A null Item clears the glyph. BeginUpdate and EndUpdate batch the repaint of the
                // bar item.
                glyphButton.Image = this.Controller.Item is null ? null : DruckStatusImageProvider.GetImageFor(this.Controller.Item.DruckStatus);
                item.EndUpdate();
            }
        }

        private void RepositorItem_EditValueChanged_For_Binding(object sender, EventArgs e)
        {
            var edit = sender as GridLookUpEdit;
            // An EditValue that is not an int becomes null here, which clears DruckItemId.
            var value = edit.EditValue as int?;
            if (value != this.Controller.DruckItemId)
            {
                this.Controller.DruckItemId = value;
                // Becomes null if the selected row is not an IDruckItem.
                this.Controller.Item = edit.GetSelectedDataRow() as IDruckItem;
            }
        }

        private void ConfigureView(GridView view)
        {
            // Auto width is off so the best-fit popup sizing set in CreateRepositoryItem can widen
            // the columns.
            view.OptionsView.ColumnAutoWidth = false;

            var statusColumn = view.Columns.AddField(nameof(IDruckItem.Status));
            ConfigureStatusColumn(statusColumn);

            var datumColumn = view.Columns.AddField(nameof(IDruckItem.Datum));
            ConfigureDatumColumn(datumColumn);

            view.Columns.AddField(nameof(IDruckItem.DokumentName)).Visible = true;
            view.Columns.AddField(nameof(IDruckItem.Auftrag)).Visible = true;
            view.Columns.AddField(nameof(IDruckItem.Adresse)).Visible = true;

            view.CustomDrawCell += OnStatusIconDrawing;
        }

        private void ConfigureDatumColumn(GridColumn datumColumn)
        {
            datumColumn.Visible = true;
            datumColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // "g" is the general pattern of short date plus short time in the current culture.
            datumColumn.DisplayFormat.FormatString = "g";
        }

        private void ConfigureStatusColumn(GridColumn statusColumn)
        {
            var checkEdit = new RepositoryItemCheckEdit();
            statusColumn.ColumnEdit = checkEdit;
            statusColumn.Visible = true;
            // The check state maps to images: checked shows Bereit, unchecked shows Erledigt, and
            // grayed shows Zurückgestellt.
            checkEdit.CheckStyle = CheckStyles.UserDefined;
            checkEdit.PictureChecked = DruckStatusImageProvider.GetImageFor(DruckStatus.Bereit);
            checkEdit.PictureUnchecked = DruckStatusImageProvider.GetImageFor(DruckStatus.Erledigt);
            checkEdit.PictureGrayed = DruckStatusImageProvider.GetImageFor(DruckStatus.Zurückgestellt);
        }

        public ISettingsItem GetSettingsItem(string name) => throw new NotImplementedException();

        public IDictionary<string, ISettingsItem> Generate() => throw new NotImplementedException();
    }
}
