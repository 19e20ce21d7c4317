/*
 * View model for the order-address list. It adds an express correspondence command on top of the
 * base multi-object view model and mirrors the synchronizer's running state in IsSyncAdressdaten.
 * It also forwards DefaultAdresse to the controller as the default for new rows.
 */
using Autofac.Features.AttributeFilters;
using System;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseViewModel : MultiObjektViewModel
    {
        private readonly AuftragAdresseController controller;
        private bool isSyncAdressdaten;
        private int? defaultAdresse;
        /// <summary>
        /// True between the synchronizer's Synchronizing and Synchronized events; the private
        /// setter notifies with old and new values only when the flag changes.
        /// </summary>
        public bool IsSyncAdressdaten
        {
            get => isSyncAdressdaten;
            private set
            {
                if (isSyncAdressdaten == value) return;
                var oldValue = IsSyncAdressdaten;
                isSyncAdressdaten = value;
                var newValue = IsSyncAdressdaten;
                OnPropertyChanged(nameof(IsSyncAdressdaten), oldValue, newValue);
            }
        }
        
        public int? DefaultAdresse
        {
            get => defaultAdresse;
            set
            {
                // The controller is updated before the change notification, so listeners already
                // see the new column default.
                if (Equals(defaultAdresse, value)) return;
                var oldValue = DefaultAdresse;
                defaultAdresse = value;
                OnDefaultAdresseChanged();
                var newValue = DefaultAdresse;
                OnPropertyChanged(nameof(DefaultAdresse), oldValue, newValue);
            }
        }

        private void OnDefaultAdresseChanged()
        {
            controller.SetDefaultAdresse(DefaultAdresse);
        }

        public AuftragAdresseViewModel(
            AuftragAdresseController controller, Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Auftrag_AuftragAdresse)] IGBZugriffsrecht zugriffsrecht,
            string fkColumnName
            ) : base(controller, userCommunicator, zugriffsrecht, fkColumnName)
        {
            // The command can run only with a non-null, non-empty selection; the controller itself
            // also shows an error on empty input.
            OpenExpressSchriftverkehrCommand = new DefaultCommand<object[]>(
                (selectedRowObjects) => controller.OpenExpressSchriftverkehr(selectedRowObjects),
                (selectedRowObjects) => selectedRowObjects != null && selectedRowObjects.Length > 0
            );
            // These handlers use the constructor parameter, since the controller field is assigned
            // only afterwards.
            controller.AuftragAdresseColumnSynchronizer.Synchronizing += (_,_) => IsSyncAdressdaten = true;
            controller.AuftragAdresseColumnSynchronizer.Synchronized += (_,_) => IsSyncAdressdaten = false;
            this.controller = controller;
        }
        
        public ICommand OpenExpressSchriftverkehrCommand { get; }
    }
}
