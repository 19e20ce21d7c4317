/*
 * Backs the Nebenkosten entry grid: it exposes the controller's items, the selected item and the
 * default values as change-notifying properties, and reacts to their changes. Selecting an item
 * moves a PropertyChanged subscription onto it, so edits of its Nebenkostenart or Anzahl fill in
 * Abrechnungsart, Anzahl and Betrag from prices looked up through the controller. Setting
 * DefaultValues hands the date and AuftragID to the controller. The overridden OnPropertyChanged
 * is the one place where these reactions are dispatched, and it runs them before the base
 * notification.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using System;
using VELVORA.GEObüro.Contracts.Nebenkosten;
using VELVORA.GEObüro.ViewModels;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.BL.Nebenkosten
{
    public class NebenkostenEingebenViewModel : GridViewModel
    {
        private readonly NebenkostenEingebenController controller;

        public BindingList<INebenkostenItem> DataSourceNebenkosten
        {
            get => dataSourceNebenkosten;
            set
            {
                // Assigning an equal list again is ignored, so no change is raised; the other two
                // setters use the same guard.
                if(Equals(dataSourceNebenkosten, value)) return;

                var before = DataSourceNebenkosten;
                dataSourceNebenkosten = value;
                var after = DataSourceNebenkosten;

                // The before and after values are passed on so that handlers such as the selection
                // hook can detach from the old value.
                OnPropertyChanged(nameof(DataSourceNebenkosten), before, after);
            }
        }

        public INebenkostenItem SelectedNebenkostenItem
        {
            get => selectedNebenkostenItem;
            set
            {
                if(Equals(selectedNebenkostenItem, value)) return;

                var before = SelectedNebenkostenItem;
                selectedNebenkostenItem = value;
                var after = SelectedNebenkostenItem;

                OnPropertyChanged(nameof(SelectedNebenkostenItem), before, after);
            }
        }

        public NebenkostenDefaultValues DefaultValues
        {
            get => defaultValues;
            set
            {
                if(Equals(defaultValues, value)) return;

                var before = DefaultValues;
                defaultValues = value;
                var after = DefaultValues;

                OnPropertyChanged(nameof(DefaultValues), before, after);
            }
        }

        private BindingList<INebenkostenItem> dataSourceNebenkosten;
        private INebenkostenItem selectedNebenkostenItem;
        private NebenkostenDefaultValues defaultValues;

        public NebenkostenEingebenViewModel(NebenkostenEingebenController controller,
                                            IMergeService mergeService,
                                            Lazy<IUserCommunicator> userCommunicator,
                                            [KeyFilter(Zugriffsrechte.Nebenkosten)] IGBZugriffsrecht zugriffsrecht,
                                            IWaitController waitController)
            : base(controller, mergeService, userCommunicator,
                   zugriffsrecht, waitController)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Reloading is refused while there are unsaved changes.
        /// </summary>
        protected override bool CanLoad(object o)
            => !HasChanges;

        protected override void Load()
        {
            base.Load();

            // The list is taken from the controller only after base.Load has run.
            DataSourceNebenkosten = controller.Items;
        }

        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            switch(propertyName)
            {
                case nameof(SelectedNebenkostenItem):
                    // Only the currently selected item drives the autofill; the previously
                    // selected one is detached.
                    SubscribeForVorausfüllenVonFeldernByÄnderungen(before, after);
                    break;
                case nameof(DefaultValues):
                    // Each change of DefaultValues pushes its date and AuftragID to the controller
                    // immediately.
                    SetDefaultValues();
                    break;
            }

            base.OnPropertyChanged(propertyName, before, after);
        }

        private void SubscribeForVorausfüllenVonFeldernByÄnderungen(object before, object after)
        {
            var oldItem = before as INebenkostenItem;
            // A null before or after value, meaning no selection, is skipped on that side.
            if(oldItem != null) oldItem.PropertyChanged -= SelectedNebenkostenItem_PropertyChanged_FelderVorausfüllen;

            var newItem = after as INebenkostenItem;
            if(newItem != null) newItem.PropertyChanged += SelectedNebenkostenItem_PropertyChanged_FelderVorausfüllen;
        }

        private void SelectedNebenkostenItem_PropertyChanged_FelderVorausfüllen(object sender, PropertyChangedEventArgs e)
        {
            // The sender is always an INebenkostenItem, because this handler is attached only to
            // selected items.
            var nebenkostenItem = (INebenkostenItem) sender;

            switch(e.PropertyName)
            {
                case nameof(INebenkostenItem.NebenkostenartId):
                    SetNebenkostenartDetails(nebenkostenItem);
                    break;
                case nameof(INebenkostenItem.Anzahl):
                    SetBetragByNebenkostenart(nebenkostenItem);
                    break;
            }
        }

        private void SetBetragByNebenkostenart(INebenkostenItem nebenkostenItem)
        {
            // Only the price is needed here; the Abrechnungsart part of the lookup is discarded.
            var (_, nebenkostenartPreis) = GetAbrechnungsartIdUndPreisFrom(nebenkostenItem.NebenkostenartId);

            SetBetrag(nebenkostenItem, nebenkostenartPreis);
        }

        private void SetBetrag(INebenkostenItem nebenkostenItem, decimal? nebenkostenartPreis)
        {
            // Betrag stays unchanged unless both price and Anzahl are known; for example, Preis
            // 12.50 and Anzahl 3 give Betrag 37.50.
            if(!nebenkostenartPreis.HasValue) return;
            if(!nebenkostenItem.Anzahl.HasValue) return;

            nebenkostenItem.Betrag = nebenkostenartPreis.Value * Convert.ToDecimal(nebenkostenItem.Anzahl);
        }

        private void SetNebenkostenartDetails(INebenkostenItem nebenkostenItem)
        {
            var nebenkostenartDetails = GetAbrechnungsartIdUndPreisFrom(nebenkostenItem.NebenkostenartId);

            SetNebenkostenDetails(nebenkostenItem, nebenkostenartDetails);
        }

        private void SetNebenkostenDetails(INebenkostenItem nebenkostenItem, (int? AbrechnungsartID, decimal? Preis) nebenkostenartDetails)
        {
            // AbrechnungsartId is always overwritten, even with null when the Nebenkostenart is
            // null or the lookup returns none.
            nebenkostenItem.AbrechnungsartId = nebenkostenartDetails.AbrechnungsartID;

            // With a known price the item is reset to one unit at that price, so Preis 8.00 gives
            // Anzahl 1 and Betrag 8.00; without a price, Anzahl and Betrag keep their values.
            if(nebenkostenartDetails.Preis.HasValue)
            {
                nebenkostenItem.Anzahl = 1;
                nebenkostenItem.Betrag = nebenkostenartDetails.Preis;
            }
        }

        private (int? AbrechnungsartID, decimal? Preis) GetAbrechnungsartIdUndPreisFrom(int? nebenkostenartId)
            => controller.GetAbrechnungsartIdUndPreisFrom(nebenkostenartId);

        /// <summary>
        /// Reads the current DefaultValues, which the setter has already stored before raising the
        /// change.
        /// </summary>
        private void SetDefaultValues()
            => controller.SetDefaultValues(DefaultValues.Date, DefaultValues.AuftragID);
    }
}
