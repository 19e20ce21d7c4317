/*
 * Connects an address-list view model to its WinForms control. The constructor registers the grid
 * with the settings manager, sets up the name, colour and grid editors and the column policies,
 * and subscribes a binding callback. When that callback receives a notifying object, it binds the
 * editors to that object's values and read-only flags, and reloads the grid each time DataSource
 * changes. Reports add the grid only after the base report succeeds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Adressliste;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Setting;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAdressliste : GBObjektView<AdresslisteViewModel, int>
    {
        public GBAdressliste(AdresslisteViewModel viewModel, GBAdresslisteControl control) : base(viewModel, control)
        {
            SettingsControlManager.QueryItems += AddSettingsItems;

            InitNavigator();
            InitColorEdit();
            InitTextEditLength();
            InitGridDelete();
            InitPolicies();

            OnInitDataBinding += InitDataBinding;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the base class holds a control of another type.
        /// </summary>
        private GBAdresslisteControl AdresslisteControl => (GBAdresslisteControl)MainControl;

        private void InitNavigator()
        {
            AutoUpdateNavigator = true;
        }

        private void InitColorEdit()
        {
            AdresslisteControl.ColorEditFarbe.CustomDisplayText += (_, e) =>
            {
                // Blanking the display text hides the colour's text value in the editor without
                // changing its edit value.
                e.DisplayText = String.Empty;
            };
        }

        private void InitTextEditLength()
        {
            // Takes the editor's length limit from the StringLength attribute on
            // IAdresslisteItem's Name property, using only the first such attribute and ignoring
            // inherited ones; if the property or attribute is missing, MaxLength becomes -1.
            var propertyNameInfo = typeof(IAdresslisteItem)?.GetProperty(nameof(IObjektItem.Name));
            var attributes = propertyNameInfo?.GetCustomAttributes(typeof(StringLengthAttribute), false);
            var attribute = attributes != null && attributes.Length > 0 ? (StringLengthAttribute)attributes[0] : null;

            AdresslisteControl.TextEditName.Properties.MaxLength = attribute?.MaximumLength ?? -1;
        }

        private void InitGridDelete()
        {
            // The initializer is not stored and works only through what its constructor sets up on
            // the grid and view; ViewModel.CanDeleteAdresseAdressliste is passed as the deletion
            // check.
            new GridControlDeleteRowsByKeyInitializer(AdresslisteControl.GridControl, AdresslisteControl.GridView,
                                                      ViewModel.CanDeleteAdresseAdressliste);
        }

        private void InitPolicies()
        {
            // Wrapping the view model in the policy lets the view model's state drive the grid
            // columns' behaviour.
            var adresslistePolicy = new DefaultPolicyManager(new AdresslistePolicy(ViewModel));

            AdresslisteControl.AutoGridColumnManager.SetPolicyManager(AdresslisteControl.GridView, adresslistePolicy);
        }

        protected void InitDataBinding(INotifyPropertyChanged notify)
        {
            // EditValue is the default control property; the three-argument calls below name the
            // control property explicitly, so the name editor follows NameReadOnly while the
            // remark and colour editors follow the shared ReadOnly flag.
            var binder = new ControlDataBinder(notify, nameof(BaseEdit.EditValue));

            binder.BindTo(AdresslisteControl.TextEditName, nameof(AdresslisteViewModel.NameReadOnly), nameof(AdresslisteControl.TextEditName.ReadOnly));
            binder.BindTo(AdresslisteControl.MemoEditBemerkung, nameof(AdresslisteViewModel.ReadOnly), nameof(AdresslisteControl.MemoEditBemerkung.ReadOnly));
            binder.BindTo(AdresslisteControl.ColorEditFarbe, nameof(AdresslisteViewModel.ReadOnly), nameof(AdresslisteControl.ColorEditFarbe.ReadOnly));
            binder.BindTo(AdresslisteControl.TextEditName, nameof(AdresslisteItemDataRowViewModel.Name), nameof(TextEdit.EditValue));
            binder.BindTo(AdresslisteControl.MemoEditBemerkung, nameof(AdresslisteItemDataRowViewModel.Bemerkung), nameof(TextEdit.EditValue));
            binder.BindTo(AdresslisteControl.ColorEditFarbe, nameof(AdresslisteItemDataRowViewModel.Farbe), nameof(TextEdit.EditValue));

            // Every property change is forwarded, but ExecuteBindingFor acts only on DataSource.
            notify.PropertyChanged += (_, e) =>
            {
                ExecuteBindingFor(e.PropertyName);
            };
        }

        private void ExecuteBindingFor(string propertyName)
        {
            if (propertyName == nameof(ViewModel.DataSource))
            {
                try
                {
                    // Setting null first makes the grid rebind even when the same collection
                    // instance is assigned again; EndUpdate sits in finally so redrawing resumes
                    // even if the assignment throws.
                    AdresslisteControl.GridControl.BeginUpdate();
                    AdresslisteControl.GridControl.DataSource = null;
                    AdresslisteControl.GridControl.DataSource = ViewModel.DataSource;
                }
                finally
                {
                    AdresslisteControl.GridControl.EndUpdate();
                }
            }
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            // The grid's settings are registered under this fixed identifier and name.
            settingItemProvider.Add(AdresslisteControl.GridControl,
                                    "3ED6C05A-7D10-4330-82B6-0DF79035F0FC", "AdresseAdressliste");
        }

        public override bool WriteReport(ReportWriter rp)
        {
            var result = base.WriteReport(rp);

            // The grid is written only when the base report returns true, and that result is
            // passed back unchanged.
            if (result)
            {
                rp.Write(AdresslisteControl.GridControl);
            }

            return result;
        }
    }
}
