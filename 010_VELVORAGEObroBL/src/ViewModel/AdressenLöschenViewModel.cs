using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
// ReSharper disable ExplicitCallerInfoArgument

namespace VELVORA.GEObüro.BL.ViewModel
{    
    public class AdressenLöschenViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private readonly AdressenLöschenController controller;
        private bool processed;
        private readonly IHelpViewer helpViewer;
        private int[] adressIds;
        private bool adressDatenLöschen;
        private bool adresseLöschen = true;
        private bool löscheVorgänge;
        private bool löscheDokumente;
        private bool löscheNotizen;
        private bool löscheExtras;
        private bool löscheRechnungen;

        public bool Processed
        {
            get => processed;
            set
            {
                if (processed == value) 
                    return; 
                processed = value;
                OnPropertyChanged(nameof(Processed));
            }
        }

        public AdressenLöschenViewModel(AdressenLöschenController controller, IHelpViewer helpViewer, IWaitController waitController)
        {
            this.helpViewer = helpViewer;
            this.controller = controller;
            LogInfoCommand = new DefaultCommand(o => controller.LogInfo(AdressIds), o => AdresseLöschen);

            DeleteAdressenCommand = new DefaultCommand(o => controller.DeleteAdressen(AdressIds), o => AdresseLöschen);
            DeleteRechnungenCommand = new DefaultCommand(o => controller.DeleteRechnungen(AdressIds), o => IsAdressDatenAktiv(LöscheRechnungen));
            DeleteVorgängeCommand = new DefaultCommand(o => controller.DeleteVorgänge(AdressIds), o => IsAdressDatenAktiv(LöscheVorgänge));
            DeleteDokumenteCommand = new DefaultCommand(o => controller.DeleteDokumente(AdressIds), o => IsAdressDatenAktiv(LöscheDokumente));
            DeleteAdressNotizenCommand = new DefaultCommand(o => controller.DeleteAdressNotizen(AdressIds), o => IsAdressDatenAktiv(LöscheNotizen));
            DeleteExtrasCommand = new DefaultCommand(o => controller.DeleteExtras(AdressIds), o => IsAdressDatenAktiv(LöscheExtras));
            FinishCommand = new DefaultCommand(o =>
            {
                controller.Finish(AdressIds);
                Processed = true;
            });

            StartCommand = new ForwardExecuteCommand(o => controller.Init(), o => CanExecute(), DeleteAdressenCommand, DeleteRechnungenCommand, DeleteVorgängeCommand,
                DeleteDokumenteCommand, DeleteAdressNotizenCommand, DeleteExtrasCommand, FinishCommand, LogInfoCommand);

            StartCommand.Executing += (_,__) => waitController.Show("Adressen", "Löschen...", null);
            StartCommand.ExecuteExceptionHandler = ex => controller.HandleExexption(ex);
            StartCommand.Executed += (_,__) =>  waitController.Hide();
            PropertyChanged += (_,__) => StartCommand.RaiseCanExecuteChanged();
        }

        public void ShowHelpPage()
        {
            helpViewer.ShowHelpPage(@"Adresse\AdressenAnonymisierenLoeschen.htm");
        }

        private bool IsAdressDatenAktiv(bool value)
        {
            return AdressDatenLöschen && value;
        }

        private bool CanExecute()
        {
            return AdresseLöschen || AdressDatenLöschen && (LöscheExtras || LöscheNotizen || LöscheDokumente || LöscheRechnungen || LöscheVorgänge);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public int[] AdressIds
        {
            get => adressIds;
            set
            {
                if (Equals(adressIds, value)) 
                    return; 
                adressIds = value;
                OnPropertyChanged(nameof(AdressIds));
            }
        }

        public bool AdressDatenLöschen
        {
            get => adressDatenLöschen;
            set
            {
                if (adressDatenLöschen == value) 
                    return; 
                adressDatenLöschen = value;
                OnPropertyChanged(nameof(AdressDatenLöschen));
            }
        }

        public bool AdresseLöschen
        {
            get => adresseLöschen;
            set
            {
                if (adresseLöschen == value) 
                    return; 
                adresseLöschen = value;
                OnPropertyChanged(nameof(AdresseLöschen));
            }
        }

        public bool LöscheVorgänge
        {
            get => löscheVorgänge;
            set
            {
                if (löscheVorgänge == value) 
                    return; 
                löscheVorgänge = value;
                OnPropertyChanged(nameof(LöscheVorgänge));
            }
        }

        public bool LöscheDokumente
        {
            get => löscheDokumente;
            set
            {
                if (löscheDokumente == value) 
                    return; 
                löscheDokumente = value;
                OnPropertyChanged(nameof(LöscheDokumente));
            }
        }

        public bool LöscheNotizen
        {
            get => löscheNotizen;
            set
            {
                if (löscheNotizen == value) 
                    return; 
                löscheNotizen = value;
                OnPropertyChanged(nameof(LöscheNotizen));
            }
        }

        public bool LöscheExtras
        {
            get => löscheExtras;
            set
            {
                if (löscheExtras == value) 
                    return; 
                löscheExtras = value;
                OnPropertyChanged(nameof(LöscheExtras));
            }
        }

        public bool LöscheRechnungen
        {
            get => löscheRechnungen;
            set
            {
                if (löscheRechnungen == value) 
                    return; 
                löscheRechnungen = value;
                OnPropertyChanged(nameof(LöscheRechnungen));
            }
        }
        private DefaultCommand deleteAdressenCommand;
        private ForwardExecuteCommand startCommand;
        private DefaultCommand deleteRechnungenCommand;
        private DefaultCommand deleteVorgängeCommand;
        private DefaultCommand deleteDokumenteCommand;
        private DefaultCommand deleteNotizenCommand;
        private DefaultCommand deleteExtrasCommand;
        
        public DefaultCommand DeleteAdressenCommand
        {
            get => deleteAdressenCommand;
            set
            {
                if (Equals(deleteAdressenCommand, value)) 
                    return; 
                deleteAdressenCommand = value;
                OnPropertyChanged(nameof(DeleteAdressenCommand));
            }
        }

        public ForwardExecuteCommand StartCommand
        {
            get => startCommand;
            set
            {
                if (Equals(startCommand, value)) 
                    return; 
                startCommand = value;
                OnPropertyChanged(nameof(StartCommand));
            }
        }

        public DefaultCommand LogInfoCommand { get; }

        public DefaultCommand DeleteRechnungenCommand
        {
            get => deleteRechnungenCommand;
            set
            {
                if (Equals(deleteRechnungenCommand, value)) 
                    return; 
                deleteRechnungenCommand = value;
                OnPropertyChanged(nameof(DeleteRechnungenCommand));
            }
        }

        public DefaultCommand DeleteVorgängeCommand
        {
            get => deleteVorgängeCommand;
            set
            {
                if (Equals(deleteVorgängeCommand, value)) 
                    return; 
                deleteVorgängeCommand = value;
                OnPropertyChanged(nameof(DeleteVorgängeCommand));
            }
        }

        public DefaultCommand DeleteDokumenteCommand
        {
            get => deleteDokumenteCommand;
            set
            {
                if (Equals(deleteDokumenteCommand, value)) 
                    return; 
                deleteDokumenteCommand = value;
                OnPropertyChanged(nameof(DeleteDokumenteCommand));
            }
        }

        public DefaultCommand DeleteAdressNotizenCommand
        {
            get => deleteNotizenCommand;
            set
            {
                if (Equals(deleteNotizenCommand, value)) 
                    return; 
                deleteNotizenCommand = value;
                OnPropertyChanged(nameof(DeleteAdressNotizenCommand));
            }
        }

        public DefaultCommand DeleteExtrasCommand
        {
            get => deleteExtrasCommand;
            set
            {
                if (Equals(deleteExtrasCommand, value)) 
                    return; 
                deleteExtrasCommand = value;
                OnPropertyChanged(nameof(DeleteExtrasCommand));
            }
        }

        public DefaultCommand FinishCommand
        {
            get => finishCommand;
            set
            {
                if (Equals(finishCommand, value)) 
                    return; 
                finishCommand = value;
                OnPropertyChanged(nameof(FinishCommand));
            }
        }
        private DefaultCommand finishCommand;
        [System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        protected void OnPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); }
    }
}
