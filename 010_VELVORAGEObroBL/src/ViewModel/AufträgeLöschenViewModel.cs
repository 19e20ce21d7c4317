using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.DAL.Enums;

namespace VELVORA.GEObüro.BL.ViewModel
{
    public class AufträgeLöschenViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private readonly AuftragLöschenController controller;
        private bool processed;
        public bool Processed
        {
            get { return processed; }
            set
            {
                if (processed == value) return;
                processed = value;
                OnPropertyChanged(PropertyName.Processed);
            }
        }

        private bool auftragLöschen = true;
        public bool AuftragLöschen
        {
            get { return auftragLöschen; }
            set
            {
                if (auftragLöschen == value) return;
                auftragLöschen = value;
                OnPropertyChanged(PropertyName.AuftragLöschen);
            }
        }

        private bool auftragsdatenLöschen;
        public bool AuftragsdatenLöschen
        {
            get { return auftragsdatenLöschen; }
            set
            {
                if (auftragsdatenLöschen == value) return;
                auftragsdatenLöschen = value;
                OnPropertyChanged(PropertyName.AuftragsdatenLöschen);
            }
        }

        private int[] auftragsIds;
        public int[] AuftragsIds
        {
            get { return auftragsIds; }
            set
            {
                if (object.Equals(auftragsIds, value)) return;
                auftragsIds = value;
                OnPropertyChanged(PropertyName.AuftragsIds);
            }
        }

        private bool löscheStammdaten;
        public bool LöscheStammdaten
        {
            get { return löscheStammdaten; }
            set
            {
                if (löscheStammdaten == value) return;
                löscheStammdaten = value;
                OnPropertyChanged(PropertyName.LöscheStammdaten);
            }
        }

        private bool löscheVorgänge;
        public bool LöscheVorgänge
        {
            get { return löscheVorgänge; }
            set
            {
                if (löscheVorgänge == value) return;
                löscheVorgänge = value;
                OnPropertyChanged(PropertyName.LöscheVorgänge);
            }
        }

        private int? löscheVorgängeMitVorgangsart;
        public int? LöscheVorgängeMitVorgangsart
        {
            get { return löscheVorgängeMitVorgangsart; }
            set
            {
                if (löscheVorgängeMitVorgangsart == value) return;
                löscheVorgängeMitVorgangsart = value;
                OnPropertyChanged(PropertyName.LöscheVorgängeMitVorgangsart);
            }
        }

        private bool löscheFlurstücke;
        public bool LöscheFlurstücke
        {
            get { return löscheFlurstücke; }
            set
            {
                if (löscheFlurstücke == value) return;
                löscheFlurstücke = value;
                OnPropertyChanged(PropertyName.LöscheFlurstücke);
            }
        }

        private bool löscheAdressen;
        public bool LöscheAdressen
        {
            get { return löscheAdressen; }
            set
            {
                if (löscheAdressen == value) return;
                löscheAdressen = value;
                OnPropertyChanged(PropertyName.LöscheAdressen);
            }
        }

        private AdressenLöschenTyp löscheAdressenTyp;
        public AdressenLöschenTyp LöscheAdressenTyp
        {
            get { return löscheAdressenTyp; }
            set
            {
                if (löscheAdressenTyp == value) return;
                löscheAdressenTyp = value;
                OnPropertyChanged(PropertyName.LöscheAdressenTyp);
            }
        }

        private bool löscheAuftragslisten;
        public bool LöscheAuftragslisten
        {
            get { return löscheAuftragslisten; }
            set
            {
                if (löscheAuftragslisten == value) return;
                löscheAuftragslisten = value;
                OnPropertyChanged(PropertyName.LöscheAuftragslisten);
            }
        }

        private bool löscheStunden;
        public bool LöscheStunden
        {
            get { return löscheStunden; }
            set
            {
                if (löscheStunden == value) return;
                löscheStunden = value;
                OnPropertyChanged(PropertyName.LöscheStunden);
            }
        }

        private bool löscheNebenkosten;
        public bool LöscheNebenkosten
        {
            get { return löscheNebenkosten; }
            set
            {
                if (löscheNebenkosten == value) return;
                löscheNebenkosten = value;
                OnPropertyChanged(PropertyName.LöscheNebenkosten);
            }
        }

        private bool löscheBemerkungen;
        public bool LöscheBemerkungen
        {
            get { return löscheBemerkungen; }
            set
            {
                if (löscheBemerkungen == value) return;
                löscheBemerkungen = value;
                OnPropertyChanged(PropertyName.LöscheBemerkungen);
            }
        }

        private BemerkungenLöschenTyp löscheBemerkungenTyp;
        public BemerkungenLöschenTyp LöscheBemerkungenTyp
        {
            get { return löscheBemerkungenTyp; }
            set
            {
                if (löscheBemerkungenTyp == value) return;
                löscheBemerkungenTyp = value;
                OnPropertyChanged(PropertyName.LöscheBemerkungenTyp);
            }
        }

        private bool löscheSchätzung;
        public bool LöscheSchätzung
        {
            get { return löscheSchätzung; }
            set
            {
                if (löscheSchätzung == value) return;
                löscheSchätzung = value;
                OnPropertyChanged(PropertyName.LöscheSchätzung);
            }
        }

        private bool löscheGrafik;
        public bool LöscheGrafik
        {
            get { return löscheGrafik; }
            set
            {
                if (löscheGrafik == value) return;
                löscheGrafik = value;
                OnPropertyChanged(PropertyName.LöscheGrafik);
            }
        }

        private bool löscheAktenwanderung;
        public bool LöscheAktenwanderung
        {
            get { return löscheAktenwanderung; }
            set
            {
                if (löscheAktenwanderung == value) return;
                löscheAktenwanderung = value;
                OnPropertyChanged(PropertyName.LöscheAktenwanderung);
            }
        }

        private bool löscheTermine;
        public bool LöscheTermine
        {
            get { return löscheTermine; }
            set
            {
                if (löscheTermine == value) return;
                löscheTermine = value;
                OnPropertyChanged(PropertyName.LöscheTermine);
            }
        }

        private bool löscheRechnungsansätze;
        public bool LöscheRechnungsansätze
        {
            get { return löscheRechnungsansätze; }
            set
            {
                if (löscheRechnungsansätze == value) return;
                löscheRechnungsansätze = value;
                OnPropertyChanged(PropertyName.LöscheRechnungsansätze);
            }
        }

        private bool löscheDokumente;
        public bool LöscheDokumente
        {
            get { return löscheDokumente; }
            set
            {
                if (löscheDokumente == value) return;
                löscheDokumente = value;
                OnPropertyChanged(PropertyName.LöscheDokumente);
            }
        }

        private ForwardExecuteCommand startCommand;
        public ForwardExecuteCommand StartCommand
        {
            get { return startCommand; }
            set
            {
                if (object.Equals(startCommand, value)) return;
                startCommand = value;
                OnPropertyChanged(PropertyName.StartCommand);
            }
        }

        private DefaultCommand finishCommand;
        public DefaultCommand FinishCommand
        {
            get { return finishCommand; }
            set
            {
                if (object.Equals(finishCommand, value)) return;
                finishCommand = value;
                OnPropertyChanged(PropertyName.FinishCommand);
            }
        }

        public DefaultCommand LogInfoCommand { get; }

        private DefaultCommand deleteAufträgeCommand;
        public DefaultCommand DeleteAufträgeCommand
        {
            get { return deleteAufträgeCommand; }
            set
            {
                if (object.Equals(deleteAufträgeCommand, value)) return;
                deleteAufträgeCommand = value;
                OnPropertyChanged(PropertyName.DeleteAufträgeCommand);
            }
        }

        private DefaultCommand deleteStammdatenCommand;
        public DefaultCommand DeleteStammdatenCommand
        {
            get { return deleteStammdatenCommand; }
            set
            {
                if (object.Equals(deleteStammdatenCommand, value)) return;
                deleteStammdatenCommand = value;
                OnPropertyChanged(PropertyName.DeleteStammdatenCommand);
            }
        }

        private DefaultCommand deleteVorgängeCommand;
        public DefaultCommand DeleteVorgängeCommand
        {
            get { return deleteVorgängeCommand; }
            set
            {
                if (object.Equals(deleteVorgängeCommand, value)) return;
                deleteVorgängeCommand = value;
                OnPropertyChanged(PropertyName.DeleteVorgängeCommand);
            }
        }

        private DefaultCommand deleteDokumenteCommand;
        public DefaultCommand DeleteDokumenteCommand
        {
            get { return deleteDokumenteCommand; }
            set
            {
                if (object.Equals(deleteDokumenteCommand, value)) return;
                deleteDokumenteCommand = value;
                OnPropertyChanged(PropertyName.DeleteDokumenteCommand);
            }
        }

        private DefaultCommand deleteFlurstückeCommand;
        public DefaultCommand DeleteFlurstückeCommand
        {
            get { return deleteFlurstückeCommand; }
            set
            {
                if (object.Equals(deleteFlurstückeCommand, value)) return;
                deleteFlurstückeCommand = value;
                OnPropertyChanged(PropertyName.DeleteFlurstückeCommand);
            }
        }

        private DefaultCommand deleteAdresszuordnungCommand;
        public DefaultCommand DeleteAdresszuordnungCommand
        {
            get { return deleteAdresszuordnungCommand; }
            set
            {
                if (object.Equals(deleteAdresszuordnungCommand, value)) return;
                deleteAdresszuordnungCommand = value;
                OnPropertyChanged(PropertyName.DeleteAdresszuordnungCommand);
            }
        }

        private DefaultCommand deleteAuftragslistenCommand;
        public DefaultCommand DeleteAuftragslistenCommand
        {
            get { return deleteAuftragslistenCommand; }
            set
            {
                if (object.Equals(deleteAuftragslistenCommand, value)) return;
                deleteAuftragslistenCommand = value;
                OnPropertyChanged(PropertyName.DeleteAuftragslistenCommand);
            }
        }

        private DefaultCommand deleteStundenCommand;
        public DefaultCommand DeleteStundenCommand
        {
            get { return deleteStundenCommand; }
            set
            {
                if (object.Equals(deleteStundenCommand, value)) return;
                deleteStundenCommand = value;
                OnPropertyChanged(PropertyName.DeleteStundenCommand);
            }
        }

        private DefaultCommand deleteNebenkostenCommand;
        public DefaultCommand DeleteNebenkostenCommand
        {
            get { return deleteNebenkostenCommand; }
            set
            {
                if (object.Equals(deleteNebenkostenCommand, value)) return;
                deleteNebenkostenCommand = value;
                OnPropertyChanged(PropertyName.DeleteNebenkostenCommand);
            }
        }

        private DefaultCommand deleteBemerkungenCommand;
        public DefaultCommand DeleteBemerkungenCommand
        {
            get { return deleteBemerkungenCommand; }
            set
            {
                if (object.Equals(deleteBemerkungenCommand, value)) return;
                deleteBemerkungenCommand = value;
                OnPropertyChanged(PropertyName.DeleteBemerkungenCommand);
            }
        }

        private DefaultCommand deleteSchätzungCommand;
        public DefaultCommand DeleteSchätzungCommand
        {
            get { return deleteSchätzungCommand; }
            set
            {
                if (object.Equals(deleteSchätzungCommand, value)) return;
                deleteSchätzungCommand = value;
                OnPropertyChanged(PropertyName.DeleteSchätzungCommand);
            }
        }

        private DefaultCommand deleteGrafikCommand;
        public DefaultCommand DeleteGrafikCommand
        {
            get { return deleteGrafikCommand; }
            set
            {
                if (object.Equals(deleteGrafikCommand, value)) return;
                deleteGrafikCommand = value;
                OnPropertyChanged(PropertyName.DeleteGrafikCommand);
            }
        }

        private DefaultCommand deleteAktenwanderungCommand;
        public DefaultCommand DeleteAktenwanderungCommand
        {
            get { return deleteAktenwanderungCommand; }
            set
            {
                if (object.Equals(deleteAktenwanderungCommand, value)) return;
                deleteAktenwanderungCommand = value;
                OnPropertyChanged(PropertyName.DeleteAktenwanderungCommand);
            }
        }

        private DefaultCommand deleteTermineCommand;
        public DefaultCommand DeleteTermineCommand
        {
            get { return deleteTermineCommand; }
            set
            {
                if (object.Equals(deleteTermineCommand, value)) return;
                deleteTermineCommand = value;
                OnPropertyChanged(PropertyName.DeleteTermineCommand);
            }
        }

        private DefaultCommand deleteRechnungsansätzeCommand;
        public DefaultCommand DeleteRechnungsansätzeCommand
        {
            get { return deleteRechnungsansätzeCommand; }
            set
            {
                if (object.Equals(deleteRechnungsansätzeCommand, value)) return;
                deleteRechnungsansätzeCommand = value;
                OnPropertyChanged(PropertyName.DeleteRechnungsansätzeCommand);
            }
        }

        private readonly IHelpViewer helpViewer;
        public AufträgeLöschenViewModel(AuftragLöschenController controller,IHelpViewer helpViewer, IWaitController waitController)
        {
            this.helpViewer = helpViewer;
            this.controller = controller;
            LogInfoCommand = new DefaultCommand(o => { controller.LogInfo(AuftragsIds); }, o => AuftragLöschen);
            DeleteAufträgeCommand = new DefaultCommand(o => { controller.DeleteAufträge(AuftragsIds); }, o => AuftragLöschen);
            DeleteStammdatenCommand = new DefaultCommand(o => { this.controller.DeleteStammdaten(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheStammdaten));
            DeleteVorgängeCommand = new DefaultCommand(o => { this.controller.DeleteVorgänge(AuftragsIds,LöscheVorgängeMitVorgangsart); }, o => IsAdressDatenAktiv(LöscheVorgänge && !LöscheDokumente));
            DeleteDokumenteCommand = new DefaultCommand(o => { this.controller.DeleteDokumente(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheVorgänge && LöscheDokumente));
            DeleteFlurstückeCommand = new DefaultCommand(o => { this.controller.DeleteFlurstücke(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheFlurstücke));
            DeleteAdresszuordnungCommand = new DefaultCommand(o => { this.controller.DeleteAdresszuordnungen(AuftragsIds,LöscheAdressenTyp); }, o => IsAdressDatenAktiv(LöscheAdressen));
            DeleteAuftragslistenCommand = new DefaultCommand(o => { this.controller.DeleteAuftragslisten(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheAuftragslisten));
            DeleteStundenCommand = new DefaultCommand(o => { this.controller.DeleteStunden(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheStunden));
            DeleteNebenkostenCommand = new DefaultCommand(o => { this.controller.DeleteNebenkosten(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheNebenkosten));
            DeleteBemerkungenCommand = new DefaultCommand(o => { this.controller.DeleteBemerkungen(AuftragsIds, LöscheBemerkungenTyp); }, o => IsAdressDatenAktiv(LöscheBemerkungen));
            DeleteSchätzungCommand = new DefaultCommand(o => { this.controller.DeleteSchätzung(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheSchätzung));
            DeleteGrafikCommand = new DefaultCommand(o => { this.controller.DeleteGrafik(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheGrafik));
            DeleteAktenwanderungCommand = new DefaultCommand(o => { this.controller.DeleteAktenwanderung(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheAktenwanderung));
            DeleteTermineCommand = new DefaultCommand(o => { this.controller.DeleteTermine(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheTermine));
            DeleteRechnungsansätzeCommand = new DefaultCommand(o => { this.controller.DeleteRechnungsansätze(AuftragsIds); }, o => IsAdressDatenAktiv(LöscheRechnungsansätze));
            FinishCommand = new DefaultCommand(o =>
            {
                this.controller.Finish(AuftragsIds);
                Processed = true;
            });
            StartCommand = new ForwardExecuteCommand(o => controller.Init(), o => CanExecute(),
                DeleteAufträgeCommand, DeleteStammdatenCommand, DeleteVorgängeCommand, DeleteDokumenteCommand, DeleteFlurstückeCommand, DeleteAdresszuordnungCommand, DeleteAuftragslistenCommand, DeleteStundenCommand,DeleteNebenkostenCommand,DeleteBemerkungenCommand,DeleteSchätzungCommand,DeleteGrafikCommand,DeleteAktenwanderungCommand,DeleteTermineCommand,DeleteRechnungsansätzeCommand,FinishCommand,LogInfoCommand);
            
            StartCommand.Executing += (_,__)=> waitController.Show("Aufträge", "Löschen...");
            StartCommand.ExecuteExceptionHandler = ex => this.controller.HandleExexption(ex);
            StartCommand.Executed += (_, __) => waitController.Hide();
            PropertyChanged += (_, __) => StartCommand.RaiseCanExecuteChanged();
        }
        public void ShowHelpPage()
        {
            helpViewer.ShowHelpPage(@"Auftrag\AuftragLoeschen.htm");
        }

        private bool IsAdressDatenAktiv(bool value)
        {
            return AuftragsdatenLöschen && value;
        }

        private bool CanExecute()
        {
            return AuftragLöschen || (AuftragsdatenLöschen && (LöscheStammdaten || LöscheVorgänge || LöscheFlurstücke || LöscheAdressen || LöscheAuftragslisten || LöscheStunden || LöscheNebenkosten || LöscheBemerkungen || LöscheSchätzung || LöscheGrafik || LöscheAktenwanderung || LöscheTermine || LöscheRechnungsansätze));
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		[System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0"), System.Diagnostics.DebuggerNonUserCode]
		protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = PropertyChanged;
			propertyChanged?.Invoke(this, eventArgs);
		}
	}
}
