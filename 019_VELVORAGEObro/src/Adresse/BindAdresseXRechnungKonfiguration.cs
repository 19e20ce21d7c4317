/*
 * Shows the binding manager's current address row in a property grid as an
 * AdresseXRechnungKonfiguration. When the current row changes, it builds a new configuration and
 * fills in defaults for rows that are new. It also passes the second grid's communication data
 * into that configuration whenever the grid's data source or items change. Konfiguration is bound
 * to the grid's SelectedObject, so setting it updates the display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Adresse.Models;
using VELVORA.GEObüro.Windows.Forms.Controls;
using PropertyChanged;

namespace VELVORA.GEObüro.Adresse
{
    // ReSharper disable once InconsistentNaming
    [AddINotifyPropertyChangedInterface]
    class BindAdresseXRechnungKonfiguration
    {
        private readonly BindingManagerBase bindingManager;
        private readonly Func<Dictionary<string, object>> defaultERechnung;
        private readonly PropertyGridControl propertyGridControl;
        private readonly GBGrid dataGrid;
        private readonly RepositoryItemMemoEdit memoEdit = new RepositoryItemMemoEdit();
        private bool firstInit = true;

        public BindAdresseXRechnungKonfiguration( PropertyGridControl propertyGridControl, BindingManagerBase bindingManager, GBGrid dataGrid, Func<Dictionary<string, object>> defaultERechnung )
        {
            this.dataGrid = dataGrid;
            this.propertyGridControl = propertyGridControl;
            this.defaultERechnung = defaultERechnung;
            this.bindingManager = bindingManager;

            dataGrid.DataSourceChanged += this.DataGrid_DataSourceChanged;
            bindingManager.CurrentChanged += Bm_CurrentChanged;
            // The PropertyChanged attribute adds change notification to Konfiguration, so each new
            // configuration object reaches the grid through this binding.
            propertyGridControl.DataBindings.Add( "SelectedObject", this, nameof( Konfiguration ) );

            propertyGridControl.RepositoryItems.Add( this.memoEdit );

            // Shows the row that is already current when the object is built, before any
            // CurrentChanged event fires.
            SetAddresseXRechnungKonfiguration();
        }

        private void DataGrid_DataSourceChanged( object sender, EventArgs e )
        {
            if ( this.dataGrid.CurrencyManager == null ) return;

            this.dataGrid.CurrencyManager.ItemChanged += this.CurrencyManager_ItemChanged;
            // Called once right away so the new source's data reaches the configuration without
            // waiting for an item change.
            this.CurrencyManager_ItemChanged( this, null );
        }

        private void CurrencyManager_ItemChanged( object sender, ItemChangedEventArgs e )
        {
            if ( this.dataGrid.CurrencyManager == null ) return;
            if ( this.dataGrid.IsDisposed ) return;
            // Without a current address row there is no configuration to update.
            if ( this.bindingManager.Count <= 0 ) return;
            if ( this.Konfiguration == null ) return;

            var data = this.GetDataView();
            this.Konfiguration.SetKommunikationsdaten( data );
        }

        private DataView GetDataView()
        {
            var dataView = this.dataGrid.DataSource as DataView;
            if ( dataView != null ) return dataView;

            // DataSource must be a DataView or a DataTable, because any other type makes this cast
            // throw.
            return ( (DataTable)this.dataGrid.DataSource ).DefaultView;
        }

        public AdresseXRechnungKonfiguration Konfiguration { get; private set; }

        private void FirstInitEdits()
        {
            if ( this.Konfiguration == null ) return;
            // The grid rows exist only after RetrieveFields has run on a selected object, so the
            // "Firma" memo editor is set up once, for the first configuration.
            if ( !this.firstInit ) return;

            this.firstInit = false;

            this.propertyGridControl.RetrieveFields();
            this.propertyGridControl.Rows[ "Firma" ].Properties.RowEdit = this.memoEdit;
        }

        private void Bm_CurrentChanged( object sender, EventArgs e )
        {
            this.SetAddresseXRechnungKonfiguration();
        }

        private void SetAddresseXRechnungKonfiguration()
        {
            if ( this.bindingManager.Count <= 0 ) return;

            var rowView = (DataRowView)this.bindingManager.Current;
            var row = rowView.Row;
            // If the current row is unchanged, the existing configuration and its grid state are
            // kept.
            if ( row == this.Konfiguration?.Row ) return;

            this.Konfiguration = new AdresseXRechnungKonfiguration( row );

            if ( rowView.IsNew )
            {
                // The delegate is called for each new row, so every new row gets its own default
                // values.
                DefaultValuesAssigner.Set( this.defaultERechnung(), this.Konfiguration );
            }

            this.propertyGridControl.SelectedObject = this.Konfiguration;

            this.FirstInitEdits();
        }

    }
}
