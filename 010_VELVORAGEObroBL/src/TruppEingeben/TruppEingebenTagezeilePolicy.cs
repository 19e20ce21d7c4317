/*
 * Decides for each column whether a day line cell can be edited, based on the line itself and two
 * view model settings; adding and deleting lines are always allowed. Columns other than the three
 * handled below stay editable.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.DAL.Tagezeile.Models;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenTagezeilePolicy : IPolicy
    {
        private readonly TruppEingebenViewModel viewModel;

        public TruppEingebenTagezeilePolicy(TruppEingebenViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #region IPolicy Members

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            bool editable = true;
            // When value is not a TagezeileNodeItem, item is null. nameof needs no instance, and
            // each helper falls back to a default, with IsAbzurechnenReadonly falling back to
            // read-only.
            var item = value as TagezeileNodeItem;
            switch (name)
            {
                case nameof(item.StundenGeleistet):
                    // Example: with Von/Bis filled and ShowUhrzeit on, the worked hours are
                    // locked; turning ShowUhrzeit off unlocks them.
                    editable = (!HasValueInVonBis(item) || !IsShowUhrzeit()) && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(item.StundenAbzurechnen):
                    // Hours to bill stay editable for lines with an order while
                    // AuftragsMitarbeiterstundenTrennen is on, even if the line reports them
                    // read-only. An info activity locks all three columns.
                    editable = (IsAuftragsMitarbeiterstundenTrennen(item) || !IsAbzurechnenReadonly(item)) && !IsInfoTätigkeitsart(item);
                    break;
                case nameof(item.Pause):
                    editable = !IsInfoTätigkeitsart(item);
                    break;
            }
            return editable;
        }

        private bool IsInfoTätigkeitsart(TagezeileNodeItem item)
        {
            if (item?.Options != null && item.TätigkeitsartId != null)
                return item.Options.IsInfoTätigkeitsart(item.TätigkeitsartId.Value);
            return false;
        }

        private bool HasValueInVonBis(TagezeileNodeItem item)
        {
            return item?.HasValueInVonBis() ?? false;
        }

        private bool IsAbzurechnenReadonly(TagezeileNodeItem item)
        {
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
            return true;
        }

        public bool AllowAdd()
        {
            return true;
        }
        #endregion
    }
}
