/*
 * Decides, per row and column, whether a diary-line grid cell may be edited, and also whether rows
 * may be deleted or added. Most rules combine the view model's read-only, time-display and
 * split-hours flags with state read from the row item. A column name with no matching case keeps
 * the default of editable. Deletion defers to the view model's delete command.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.Tagebuch.Models;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public class GBTagebuchzeilePolicy : IPolicy
    {
        private readonly GBTagebuchViewModel viewModel;

        public GBTagebuchzeilePolicy(GBTagebuchViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            var policy = true;
            // A value that is not a TagezeileNodeItem becomes null, and the helpers then fall back
            // to defaults: no from/to values, no order, and billable hours read-only.
            var item = value as TagezeileNodeItem;

            switch (name)
            {
                case nameof(TagezeileNodeItem.StundenGeleistet):
                    // Hours worked are typed directly only when the from/to times are empty or
                    // hidden. With ShowUhrzeit true and both times filled, the cell is locked.
                    policy = !IsReadOnly() && (!HasValueInVonBis(item) || !IsShowUhrzeit()) && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.StundenAbzurechnen):
                    // A null item stays locked here, because HasAuftrag(null) is false and
                    // IsAbzurechnenReadonly(null) is true.
                    policy = !IsReadOnly() && (IsAuftragsMitarbeiterstundenTrennen(item) || !IsAbzurechnenReadonly(item)) &&
                             !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.MitarbeiterGruppeAbrechnenAlsId):
                    // This cell depends only on whether the row has an order, regardless of the
                    // read-only flag.
                    policy = HasAuftrag(item);
                    break;
                case nameof(TagezeileNodeItem.Pause):
                    policy = !IsReadOnly() && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.Start):
                case nameof(TagezeileNodeItem.Bis):
                case nameof(TagezeileNodeItem.TätigkeitsartId):
                case nameof(TagezeileNodeItem.Km):
                case nameof(TagezeileNodeItem.Privat):
                case nameof(TagezeileNodeItem.Nachtarbeit):
                case nameof(TagezeileNodeItem.Außerorts):
                    policy = !IsReadOnly();
                    break;
            }

            return policy;
        }

        private bool IsInfoTätigkeitsart(TagezeileNodeItem item)
        {
            // Needs both options and a type id; if either is missing, the row is not treated as an
            // info type.
            return item?.Options != null && item.TätigkeitsartId.HasValue &&
                   item.Options.IsInfoTätigkeitsart(item.TätigkeitsartId.Value);
        }

        private bool HasValueInVonBis(TagezeileNodeItem item)
        {
            return item?.HasValueInVonBis() ?? false;
        }

        private bool IsAbzurechnenReadonly(TagezeileNodeItem item)
        {
            // A missing item counts as read-only.
            return item?.IsAbzurechnenReadonly() ?? true;
        }

        private bool HasAuftrag(TagezeileNodeItem item)
        {
            return item?.HasAuftrag() ?? false;
        }

        private bool IsAuftragsMitarbeiterstundenTrennen(TagezeileNodeItem item)
        {
            return HasAuftrag(item) && IsAuftragsMitarbeiterstundenTrennen();
        }

        private bool IsReadOnly()
        {
            return viewModel.ReadOnly;
        }

        private bool IsShowUhrzeit()
        {
            return viewModel.ShowUhrzeit;
        }

        private bool IsAuftragsMitarbeiterstundenTrennen()
        {
            return viewModel.AuftragsMitarbeiterstundenTrennen;
        }

        public bool IsDeletable(object value)
        {
            // The value is ignored, so every row gets the same answer.
            return viewModel.DeleteCommand.CanExecute(null);
        }

        public bool AllowAdd()
        {
            return !IsReadOnly();
        }
    }
}
