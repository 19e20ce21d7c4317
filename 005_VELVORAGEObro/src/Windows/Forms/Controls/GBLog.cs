/*
 * Read-only grid view for ViewTypes.Log entries. Rows can be neither added nor deleted, BenutzerId
 * is shown through the #Benutzer foreign key, and the grid is offered as a settings item.
 */
using Data = VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Contracts;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using Core.Contracts.Settings;
  using Core.Forms.Settings;

  /// <summary>
  /// Zeigt die Log-Daten an.
  /// </summary>
  public class GBLog : GridControlView<GridViewModel>
  {
    public GBLog([KeyFilter(ViewTypes.Log)] GridViewModel viewModel, [KeyFilter(ViewTypes.Log)] DefaultGridControl control)
      : base(viewModel, control, control.GridControl)
    {
      AllowDeleteRows = false;

      // On each QueryItems request, the grid is added to the provider under its fixed key.
      SettingsControlManager.QueryItems += provider => AddSettingItems(provider);

      InitControl(control);
    }

    private static void InitControl(DefaultGridControl control)
    {
      control.GridViewReadOnly = true;
      control.NewItemAllowed = false;

      control.AddForeignKey("BenutzerId", "#Benutzer");
    }

    protected void AddSettingItems(ISettingItemProvider provider)
    {
      provider.Add(GridControl, "61E8510A-CA4B-4BB2-8CAB-A42C91AC169B");
    }
  }
}
