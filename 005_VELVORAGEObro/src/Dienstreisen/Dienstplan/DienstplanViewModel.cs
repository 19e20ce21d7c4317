/*
 * Drives the roster screen, where the user chooses a year and a zero-based week index. From these
 * the controller computes the seven-day range DatumVon to DatumBis, kept in the
 * DienstplanParameter, and the data is reloaded. The isBinding flag holds back reloads while the
 * view is bound, and InitAfterBinding selects the week of the day seven days ahead, clears the
 * flag and loads once. Loading is allowed only while Jahr is set and WocheIndex is not negative.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Dienstreisen.Dienstplan;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    public class DienstplanViewModel : GridViewModel
    {
        private DienstplanController DienstplanController
        {
            get { return (DienstplanController)Controller; }
        }

        private DataSetRepository DataTableRepository
        {
            get { return (DataSetRepository)Controller.Repository; }
        }

        /// <summary>
        /// DatumVon and DatumBis have no fields of their own; they read and write this object.
        /// </summary>
        private readonly DienstplanParameter parameter;

        public DienstplanViewModel(
            DienstplanController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Dienstplan)] IGBZugriffsrecht zugriffsrecht,
            IFirmaSelection firma,
            IWaitController waitController,
            DienstplanDienstreiseMitarbeiterQuery dienstreiseMitarbeiterQuery,
            DienstplanParameter parameter
        ) : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, firma)
        {
            this.parameter = parameter;
        }

        #region Bindungen


        private DateTime? jahr;

        public DateTime? Jahr
        {
            get { return jahr; }
            set
            {
                // An unchanged value returns early, so no recalculation or reload happens.
                if (Nullable.Equals(jahr, value))
                {
                    return;
                }

                // The dates are recomputed, and after binding the reload is run, before
                // PropertyChanged fires, so listeners already see the new range.
                var oldValue = Jahr;
                jahr = value;
                OnJahrChanged();
                OnPropertyChanged(nameof(Jahr), oldValue, Jahr);
            }
        }


        private int wocheIndex;

        public int WocheIndex
        {
            get { return wocheIndex; }
            set
            {
                if (wocheIndex == value)
                {
                    return;
                }

                var oldValue = WocheIndex;
                wocheIndex = value;
                OnWocheIndexChanged();
                OnPropertyChanged(nameof(WocheIndex), oldValue, WocheIndex);
            }
        }


        public DateTime DatumVon
        {
            get { return parameter.DatumVon; }
            set
            {
                if (DateTime.Equals(DatumVon, value))
                {
                    return;
                }

                var oldValue = DatumVon;
                parameter.DatumVon = value;
                OnPropertyChanged(nameof(DatumVon), oldValue, DatumVon);
            }
        }


        public DateTime DatumBis
        {
            get { return parameter.DatumBis; }
            set
            {
                if (DateTime.Equals(DatumBis, value))
                {
                    return;
                }

                var oldValue = DatumBis;
                parameter.DatumBis = value;
                OnPropertyChanged(nameof(DatumBis), oldValue, DatumBis);
            }
        }

        #endregion


        #region Input

        public bool HasData()
        {
            // Only the first table of the data set is counted.
            return DataTableRepository.DataSet.Tables[0].Rows.Count > 0;
        }

        private void OnJahrChanged()
        {
            CalcDatumVonBisAndReload();
        }

        private void OnWocheIndexChanged()
        {
            CalcDatumVonBisAndReload();
        }

        private void CalcDatumVonBisAndReload()
        {
            if (IsInputValid())
            {
                try
                {
                    // WocheIndex 0 is calendar week 1, and only the year part of Jahr is used.
                    var kalenderwoche = WocheIndex + 1;
                    DatumVon = DienstplanController.GetFirstDayOfCalendarWeek(kalenderwoche, Jahr.Value.Year);
                    DatumBis = DatumVon.AddDays(6.0);
                    if (!isBinding)
                    {
                        LoadCommand.Execute(null);
                    }
                }
                catch (ArgumentException)
                {
                    HandleInputError();
                }
            }
        }

        private void HandleInputError()
        {
            // Resetting the index re-enters the setter. For example, a failing change from 5 to 60
            // sets 0, which recomputes week 1 and raises a change from 60 to 0, then the error
            // shows. The outer setter finally raises a change from 5 with the new value 0.
            WocheIndex = 0;
            ShowInputError();
        }

        private bool IsInputValid()
        {
            return Jahr.HasValue && WocheIndex >= 0;
        }

        private void ShowInputError()
        {
            userCommunicator.Value.Error("Dienstplan", "In diesem Jahr gibt es diese Kalenderwoche nicht");
        }

        #endregion


        public override void InitAfterBinding()
        {
            // A date a week ahead, so near the end of a year Jahr can already be the next year.
            // The same full date is what the week is computed from.
            var jahr = System.DateTime.Today.AddDays(+7.0);
            Jahr = jahr;

            var WocheIndex = this.DienstplanController.GetCalendarWeek(jahr);
            // Calendar weeks count from 1 and the index from 0.
            this.WocheIndex = WocheIndex - 1;
            // Cleared only after both properties are set, so their handlers compute the dates
            // without loading and a single explicit load follows.
            isBinding = false;
            LoadCommand.Execute(null);
        }

        private bool isBinding = true;

        protected override bool CanLoad(object o)
        {
            return base.CanLoad(o) && IsInputValid();
        }
    }
}
