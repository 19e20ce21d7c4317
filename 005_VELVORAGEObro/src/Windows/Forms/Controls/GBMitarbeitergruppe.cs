/*
 * Grid view for employee groups. Autofac's KeyFilter attribute resolves the DefaultGridControl
 * registered under ViewTypes.Mitarbeitergruppe. When settings are gathered, the view offers its
 * grid as a setting item.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBMitarbeitergruppe : GridControlView<MitarbeitergruppeViewModel>
    {


        public GBMitarbeitergruppe(MitarbeitergruppeViewModel viewModel,

            [KeyFilter(ViewTypes.Mitarbeitergruppe)]
            DefaultGridControl defaultGridControl

            )
        : base(viewModel,
                defaultGridControl,
                defaultGridControl.GridControl
              )
        {
            // Each QueryItems raise forwards its provider to AddSettingItems, so the grid is
            // offered every time settings are collected.
            SettingsControlManager.QueryItems += (provider) => { AddSettingItems(provider); };
        }




        protected void AddSettingItems(VELVORA.Core.Contracts.Settings.ISettingItemProvider provider)
        {
            // The fixed GUID string identifies this grid's setting entry, and the third argument
            // is passed as null.
            provider.Add(GridControl, "7D4BA997-7A8C-4E2E-A69E-6EA5337C43DD", null);
        }


    }
}
