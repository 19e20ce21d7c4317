using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Adressdatenbank;
using VELVORA.GEObüro.Adressdatenbank.Spalten.Print;
using VELVORA.GEObüro.Adressliste.Adressfilter.PropertyControls;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Adressdatenbank;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Suchen;
using VELVORA.GEObüro.XPO;
using VELVORA.GEObüro.Steuervorlage;
using VELVORA.GEObüro.Steuervorlage.Gemeinde;
using VELVORA.GEObüro.DataXPO.Objects.XPObjects.Kunden;
using VELVORA.GEObüro.TableView.Adressliste;
using VELVORA.GEObüro.Windows.Forms.Adressliste;
using VELVORA.GEObüro.Appl;
using VELVORA.GEObüro.Adressdatenbank.PerformanceWizard;
using VELVORA.GEObüro.Steuervorlage.Gemeinde.Add;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Adressdatenbank.Perfomance;
using VELVORA.GEObüro.Adressdatenbank.Kommunikation;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Address-list view built on the shared multi-object view.
    /// </summary>
    public class GBAdresseAdressliste : MultiObjektView<MultiObjektViewModel>
    {
        /// <summary>
        /// Autofac resolves both the view model and the grid by the address-list key, so this view
        /// gets the instances registered for that key and not those of other views. The fixed
        /// identifier string is passed to the base view and should stay unchanged.
        /// </summary>
        public GBAdresseAdressliste([KeyFilter(ViewTypes.Adressliste)] MultiObjektViewModel viewModel, [KeyFilter(ViewTypes.Adressliste)] DefaultGridControl control)
        : base(viewModel, control, "03BC85D4-5CD2-4BDB-87B5-9965936082BE", null)
        {
        }
    }
}
