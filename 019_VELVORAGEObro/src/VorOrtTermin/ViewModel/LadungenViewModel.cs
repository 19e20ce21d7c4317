/*
 * Holds the state of the Ladungen dialog for one Ladung symbol: the appointment fields the editors
 * bind to, the chosen template, the letter date and a printing flag. Preview, template editing and
 * printing all go through LadungenController and are gated by ProcessinPrinting and
 * IsTemplateValid(Vorlage). Changing Vorlage or ProcessinPrinting re-evaluates all three buttons'
 * CanExecute. InitAfterBinding copies place, time, date, order and procedure type from the Ladung
 * and sets the letter date to today. The view model never reports changes and cannot save, so the
 * dialog only prints.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.VorOrtTermin.BL;
using RTF = VELVORA.GEObüro.Data.RTF;

namespace VELVORA.GEObüro.VorOrtTermin.ViewModel
{
    public class LadungenViewModel : GridViewModel
    {
        public LadungenViewModel(RTF.Symbols.Ladung ladung,[KeyFilter(Zugriffsrechte.Grenztermine)]IGBZugriffsrecht grenztermineRechte,
            [KeyFilter(Zugriffsrechte.Vorlagenverwaltung)]IGBZugriffsrecht vorlagenRechte,
            LadungenController controller,IMergeService mergeService,Lazy<IUserCommunicator> userCommunicator,Core.Contracts.Controller.IWaitController waitController) 
            : base(controller,mergeService,userCommunicator,grenztermineRechte,waitController,null)
        {
            Ladung = ladung;
            this.vorlagenRechte = vorlagenRechte;
            // Preview and template editing get their own commands here. PrintCommand is inherited
            // and is refreshed together with these two in NotifyButtonsExecuteChanged.
            PreviewCommand = new DefaultCommand(Preview,CanPreview);
            EditTemplateCommand = new DefaultCommand(EditTemplate,CanEditTemplate);
            Printing += LadungenViewModel_Printing;
            AllowPrint += LadungenViewModel_AllowPrint;
        }
        
        private readonly IGBZugriffsrecht vorlagenRechte;
        private Data.RTF.Symbols.Ladung ladung;
        private int auftragId;
        private int vorgangsartId;
        private string ort;
        private string zeit;
        private DateTime datum;
        private DateTime datumSchriftverkehr;
        private string vorlage;
        private bool processinPrinting;
        private bool adressTypColumnIsVisible;
        private DefaultCommand previewCommand;
        private DefaultCommand editTemplateCommand;

        protected LadungenController LadungenController => (LadungenController)Controller;
        
        public RTF.Symbols.Ladung Ladung {
            get {
                return ladung;
            }
            private set {
                if (Equals(ladung,value)) { return; }
                ladung = value;
                OnPropertyChanged();
            }
        }

        public int AuftragId
        {
            get {
                return auftragId;
            }
            set {
                if (auftragId == value) { return; }
                auftragId = value;
                OnPropertyChanged();
            } 
        }

        public int VorgangsartId {
            get {
                return vorgangsartId;
            }
            set {
                if (vorgangsartId == value) { return; }
                vorgangsartId = value;
                OnPropertyChanged();
            }
        }

        public string Ort {
            get {
                return ort;
            }
            set {
                // Ordinal comparison, so values that differ only in letter case count as a change.
                if (string.Equals(ort,value, System.StringComparison.Ordinal)) { return; }
                ort = value;
                OnPropertyChanged();
            }
        }

        public string Zeit { 
            get {
                return zeit;
            }
            set {
                if (string.Equals(zeit,value, System.StringComparison.Ordinal)) { return; }
                zeit = value;
                OnPropertyChanged();
            }
        }

        public System.DateTime Datum {
            get {
                return datum;
            }
            set {
                if (DateTime.Equals(datum,value)) { return; }
                datum = value;
                OnPropertyChanged();
            }
        }
        
        public System.DateTime DatumSchriftverkehr {
            get => datumSchriftverkehr;
            set {
                if (System.DateTime.Equals(datumSchriftverkehr,value)) { return; }
                datumSchriftverkehr = value;
                OnPropertyChanged();
            }
        }

        public string Vorlage {
            get => vorlage;
            set {
                if (string.Equals(vorlage,value,System.StringComparison.Ordinal)) { return; }
                vorlage = value;
                // Button states are re-evaluated before PropertyChanged is raised. Every
                // CanExecute check here depends on IsTemplateValid(Vorlage).
                OnVorlageChanged();
                OnPropertyChanged();
            }
        }

        private void OnVorlageChanged() {
            NotifyButtonsExecuteChanged();
        }

        public bool ProcessinPrinting {
            get => processinPrinting;
            set {
                if(processinPrinting == value) {return;}
                processinPrinting = value;
                // Refreshing CanExecute here disables the preview, edit and print buttons while a
                // print runs and re-enables them afterwards. LadungenDataBindung toggles the close
                // button from the PropertyChanged that follows.
                OnProcessinPrintingChanged();
                OnPropertyChanged();
            }
        }

        private void OnProcessinPrintingChanged() {
            NotifyButtonsExecuteChanged();
        }

        /// <summary>
        /// Handles the Printing event. ProcessinPrinting is set around a non-preview DoPrint, and
        /// the finally block clears it even if DoPrint throws, so the form can be closed again.
        /// </summary>
        private bool LadungenViewModel_Printing(object o) {
            try {
                ProcessinPrinting = true;
                // The first argument is false here and true in Preview; that is the only
                // difference between the two DoPrint calls.
                LadungenController.DoPrint(false,
                    Ladung,Vorlage,false,DatumSchriftverkehr);
            } finally {
                ProcessinPrinting = false;
            }
            return false;
        }

        private bool LadungenViewModel_AllowPrint(object o,bool allowPrint) {
            // The result depends only on ProcessinPrinting and the template, not on the allowPrint
            // value passed in. It is the same rule as CanPreview.
            return !ProcessinPrinting && LadungenController.IsTemplateValid(Vorlage);
        }

        public bool AdressTypColumnIsVisible {
            get {
                return adressTypColumnIsVisible;
            }
            set {
                if(adressTypColumnIsVisible == value) { return; }
                adressTypColumnIsVisible = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand PreviewCommand {
            get => previewCommand;
            private set {
                if (Equals(previewCommand,value)) {return;}
                previewCommand = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand EditTemplateCommand {
            get => editTemplateCommand;
            private set {
                if (Equals(editTemplateCommand,value)) {return;}
                editTemplateCommand = value;
                OnPropertyChanged();
            }
        }

        protected void Preview(object o) {
            try {
                ProcessinPrinting = true;
                LadungenController.DoPrint(true,Ladung,Vorlage,false,DatumSchriftverkehr);
            } finally {
                ProcessinPrinting = false;
            }
        }

        protected bool CanPreview(object o) {
            return !ProcessinPrinting && LadungenController.IsTemplateValid(Vorlage);
        }

        protected void EditTemplate(object o) {
            LadungenController.EditTemplate(Vorlage);
        }

        protected bool CanEditTemplate(object o) {
            // Beyond the preview rule, editing also requires the Aufrufen right from the
            // template-management permission.
            return !ProcessinPrinting && vorlagenRechte.Aufrufen.Erlaubt && LadungenController.IsTemplateValid(Vorlage);
        }
        
        /// <summary>
        /// LadungenDataBindung calls this once from the form's Load event, after the bindings
        /// exist, so the bound editors receive these values.
        /// </summary>
        public override void InitAfterBinding() {
            base.InitAfterBinding();
            // The letter date is reset to today every time this runs, independent of the Ladung.
            DatumSchriftverkehr = DateTime.Today;
            // Ladung must not be null here; it is set only from the constructor argument.
            Ort = Ladung.Ort;
            Zeit = Ladung.Zeit;
            Datum = Ladung.Datum;
            AuftragId = Ladung.AuftragID;
            VorgangsartId = Ladung.Vorgangsart;
        }
        
        /// <summary>
        /// With HasChanges always false and CanSave false, edits to these fields are never saved
        /// through the base save path.
        /// </summary>
        public override bool HasChanges => false;

        protected override bool CanSave(object o) {
            return false;
        }
        
        /// <summary>
        /// Called from the Vorlage and ProcessinPrinting setters, because all three CanExecute
        /// checks read both values.
        /// </summary>
        private void NotifyButtonsExecuteChanged() {
            EditTemplateCommand.RaiseCanExecuteChanged();
            PreviewCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
        }
    }
}
