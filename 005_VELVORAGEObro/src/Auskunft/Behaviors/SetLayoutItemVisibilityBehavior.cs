/*
 * Shows or hides a layout item according to a predicate. The predicate is re-evaluated when the
 * view model raises PropertyChanged for the given name and after every run of its LoadCommand, and
 * the constructor applies the first state. The property name only decides when to refresh; the
 * visibility itself always comes from the predicate.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Auskunft.Behaviors
{
    public class SetLayoutItemVisibilityBehavior
    {
        readonly GridViewModel viewModel;
        readonly BaseLayoutItem layoutControlItem;
        readonly string visibilityPropertyName;
        private readonly Func<bool> isVisible;

        public SetLayoutItemVisibilityBehavior(GridViewModel viewModel, BaseLayoutItem layoutControlItem, string visibilityPropertyName, Func<bool> isVisible)
        {
            this.viewModel = viewModel;
            this.layoutControlItem = layoutControlItem;
            this.visibilityPropertyName = visibilityPropertyName;
            this.isVisible = isVisible;
            // Refreshes after each load, whether or not the named property is raised.
            this.viewModel.LoadCommand.Executed += (_, __) => SetLayoutControlItemVisibility();
            this.viewModel.PropertyChanged += ViewModel_PropertyChanged_SetVisibility;
            SetLayoutControlItemVisibility();
        }

        void ViewModel_PropertyChanged_SetVisibility(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != visibilityPropertyName) return;
            SetLayoutControlItemVisibility();
        }

        void SetLayoutControlItemVisibility()
        {
            var isVisible = this.isVisible();
            LayoutItemHelper.SetVisible(layoutControlItem, isVisible);
        }
    }
}
