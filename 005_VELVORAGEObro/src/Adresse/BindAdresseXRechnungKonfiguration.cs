/*
 * Keeps a DevExpress property grid showing an AdresseXRechnungKonfiguration for the binding
 * manager's current address row. When the current row changes, a new configuration is wrapped
 * around that row. It gets defaults if the row is new and is then shown in the grid. The first
 * time a configuration appears, the grid rows are generated and the Firma row gets a memo editor.
 * A new contact data source, and any change to a row of its table, pushes the contact data into
 * the configuration.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Adresse.Models;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse
{
    class BindAdresseXRechnungKonfiguration : INotifyPropertyChanged
    {
        private readonly BindingManagerBase bindingManager;
        private readonly KontaktdatenViewModel kontaktdatenViewModel;
        private readonly Func<Dictionary<string, object>> defaultERechnung;

        public AdresseXRechnungKonfiguration Konfiguration { get; private set; }

        private readonly DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl;
        private RepositoryItemMemoEdit memoEdit = new RepositoryItemMemoEdit();
        private bool firstInit = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public BindAdresseXRechnungKonfiguration(
            DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl,
            BindingManagerBase bindingManager, 
            KontaktdatenViewModel kontaktdatenViewModel,
            Func<Dictionary<string, object>> defaultERechnung)
        {
            this.propertyGridControl = propertyGridControl;
            this.defaultERechnung = defaultERechnung;
            this.bindingManager = bindingManager;
            this.kontaktdatenViewModel = kontaktdatenViewModel;
            this.bindingManager.CurrentChanged += Bm_CurrentChanged;
            this.kontaktdatenViewModel.PropertyChanged += KontaktdatenViewModel_OnDataSourceChanged_ForInitERechnungsFields;
            propertyGridControl.DataBindings.Add("SelectedObject", this, nameof(Konfiguration));
            propertyGridControl.RepositoryItems.Add(memoEdit);
            // This fills the grid for the row that is already current before any CurrentChanged is
            // raised.
            SetAddresseXRechnungKonfiguration();
        }

        private void KontaktdatenViewModel_OnDataSourceChanged_ForInitERechnungsFields(object sender,
            PropertyChangedEventArgs e)
        {
            // Only a replaced DataSource matters, and other property changes of the contact view
            // model are ignored.
            if (e.PropertyName != nameof(kontaktdatenViewModel.DataSource)) return;

            // Handle changes in kontaktdatenViewModel.DataTable here
            var table = GetDataTable();

            if(table != null )
            {
                // Every later change to a row of the contact table refreshes the configuration's
                // communication data.
                table.RowChanged += (_, __) =>
                {
                    InitERechnungsFields();
                };
            }

            InitERechnungsFields();
        }

        private void InitERechnungsFields()
        {
            // Nothing is filled without a current row or before a configuration exists.
            if (bindingManager.Count <= 0)
                return;

            if (Konfiguration == null) return;

            DataView dataView = GetDataView();
            
            Konfiguration.SetKommunikationsdaten(dataView);
        }

        private DataView GetDataView()
        {
            // DataSource may be a DataView or a DataTable. A table contributes its DefaultView,
            // and any other source yields null.
            if (kontaktdatenViewModel.DataSource is DataView dataView) return dataView;

            return GetDataTable()?.DefaultView;
        }

        private DataTable GetDataTable()
        {
            return kontaktdatenViewModel.DataSource as DataTable;
        }
        
        private void FirstInitEdits()
        {
            if (Konfiguration == null)
                return; 

            // The grid rows and the Firma editor are set up once, and later configurations reuse
            // them.
            if (!firstInit) return;

            firstInit = false;

            // RetrieveFields builds the grid rows from the selected object's properties. That is
            // why it runs after SelectedObject is set, and why the Firma row can then be found by
            // name.
            propertyGridControl.RetrieveFields();
            propertyGridControl.Rows["Firma"].Properties.RowEdit = memoEdit;
        }
        
        private void Bm_CurrentChanged(object sender, EventArgs e)
        {
            SetAddresseXRechnungKonfiguration();
        }

        private void SetAddresseXRechnungKonfiguration()
        {
            // An empty list has no current row to cast.
            if (bindingManager.Count <= 0)
                return;

            var rowView = ((DataRowView)bindingManager.Current);
            var dataRow = rowView.Row;
            // The existing configuration is kept while the current row stays the same, along with
            // its state. On the first call Konfiguration is null, so a configuration is always
            // created.
            if (dataRow != Konfiguration?.Row)
            {
                Konfiguration = new AdresseXRechnungKonfiguration(dataRow);

                if (rowView.IsNew)
                    DefaultValuesAssigner.Set(defaultERechnung(), Konfiguration);

                propertyGridControl.SelectedObject = Konfiguration;
                FirstInitEdits();
            }
        }
    }
}
