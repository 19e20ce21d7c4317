/*
 * Decides, per grid column, whether a diary line may be edited, and whether lines may be deleted
 * or added. It combines the shared view model's ReadOnly, ShowUhrzeit and
 * AuftragsMitarbeiterstundenTrennen flags with checks on the row item itself. IsEditable switches
 * on the column name and leaves any column not listed editable.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.DAL.Tagezeile.Models;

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
            var editable = true;
            // A null value or one of another type gives null here. The helpers then fall back to:
            // no Von/Bis, Abzurechnen locked, no Auftrag, and no info Tätigkeitsart.
            var item = value as TagezeileNodeItem;

            switch (name)
            {
                case nameof(TagezeileNodeItem.StundenGeleistet):
                    // Worked hours can be typed only when the row has no Von/Bis value or the
                    // clock-time columns are hidden. For example, with Von/Bis set and ShowUhrzeit
                    // on, the cell is locked even outside read-only mode.
                    editable = !IsReadOnly() && (!HasValueInVonBis(item) || !IsShowUhrzeit()) && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.StundenAbzurechnen):
                    // The Auftrag split setting overrides the row's own Abzurechnen lock. For
                    // example, if the row has an Auftrag, splitting is on and
                    // IsAbzurechnenReadonly is true, the cell is still editable.
                    editable = !IsReadOnly() && (IsAuftragsMitarbeiterstundenTrennen(item) || !IsAbzurechnenReadonly(item)) && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.MitarbeiterGruppeAbrechnenAlsId):
                    // This column ignores ReadOnly and depends only on whether the row has an
                    // Auftrag.
                    editable = HasAuftrag(item);
                    break;
                case nameof(TagezeileNodeItem.Pause):
                    editable = !IsReadOnly() && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(TagezeileNodeItem.Start):
                case nameof(TagezeileNodeItem.Bis):
                case nameof(TagezeileNodeItem.TätigkeitsartId):
                case nameof(TagezeileNodeItem.Km):
                case nameof(TagezeileNodeItem.Privat):
                case nameof(TagezeileNodeItem.Nachtarbeit):
                case nameof(TagezeileNodeItem.Außerorts):
                    editable = !IsReadOnly();
                    break;
            }

            return editable;
        }

        private bool IsInfoTätigkeitsart(TagezeileNodeItem item)
        {
            if (item?.Options != null)
            {
                if (item.TätigkeitsartId.HasValue)
                {
                    return item.Options.IsInfoTätigkeitsart(item.TätigkeitsartId.Value);
                }
            }

            return false;
        }


        private bool HasValueInVonBis(TagezeileNodeItem item)
        {
            return item?.HasValueInVonBis() ?? false;
        }

        private bool IsAbzurechnenReadonly(TagezeileNodeItem item)
        {
            // A null item counts as read-only, so Abzurechnen stays locked: HasAuftrag(null) is
            // false too, so the split rule cannot unlock it.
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
            // The row value is ignored: every row is deletable exactly when the view model's
            // DeleteCommand can execute.
            return viewModel.DeleteCommand.CanExecute(null);
        }
        public bool AllowAdd()
        {
            return !IsReadOnly();
        }
    }
}
