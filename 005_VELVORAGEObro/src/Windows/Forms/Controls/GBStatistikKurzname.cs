/*
 * Grid view for the StatistikKurzname view type. Autofac supplies the view model and grid control
 * by matching that key. Both go to the base class together with a fixed identifier string. The
 * constructor then sets up dynamic column repositories on the control's grid view, using every
 * name of the StatistikTabellen enum as the list of table names.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for GBStatistikKurzname
    /// </summary>
    public class GBStatistikKurzname : DefaultGridControlView
    {
        public GBStatistikKurzname(
                [Autofac.Features.AttributeFilters.KeyFilter(VELVORA.GEObüro.Contracts.ViewTypes.StatistikKurzname)] ViewModels.GridViewModel viewModel,
                [Autofac.Features.AttributeFilters.KeyFilter(VELVORA.GEObüro.Contracts.ViewTypes.StatistikKurzname)]
                DefaultGridControl control)
            : base(viewModel, control, "8FF968A9-C166-4216-85DD-EA44EACC347E")
        {
            InitColumns(control);
        }

        private void InitColumns(DefaultGridControl defaultGridControl)
        {
            string[] tabellenNamen = GetTabellenNamen();

            // "Id" and "Tabelle" are passed as column names, together with the control's column
            // manager and the enum-derived table names.
            DynamicColumnRepositories dcr =
                    new DynamicColumnRepositories(defaultGridControl.GridView, "Id", "Tabelle",
                            defaultGridControl.AutoGridColumnManager, tabellenNamen);
        }

        private string[] GetTabellenNamen() {
            // Enum.GetNames returns the member names ordered by their underlying values, not by
            // declaration text.
            return Enum.GetNames(typeof(StatistikTabellen));
        }
    }
}
